/*
 * Acts as a gallery button. When MainGame reports it as the tapped object, it records which
 * picture state and which pair of girl objects to show, moves that pair into place and switches
 * MainGame's gallery view.
 */
using UnityEngine;

public class GalleryButtonScript : MonoBehaviour
{
	GameObject MainGame;

	// Use this for initialization
	void Start ()
	{
		MainGame = GameObject.Find ("MainGame");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameObject == MainGame.gameObject.GetComponent<MainGame> ().selectedGameobject) {
			MainGame.gameObject.GetComponent<MainGame> ().selectedGameobject = null;
            // SetNum runs before GallerySet(0), so MainGame's fields are already updated when
            // GallerySet is called.
            SetNum();
			MainGame.GetComponent<MainGame> ().GallerySet (0);
			MainGame.gameObject.GetComponent<MainGame> ().SEPlay (GameObject.Find ("se00"));
		}
	}

    void SetNum()
    {
        // Button_1 to Button_3 map to GirlState 0 to 2; any other name leaves GirlState unchanged.
        switch (name)
        {
            case "Button_1":
                MainGame.gameObject.GetComponent<MainGame>().GirlState = 0;
                break;
            case "Button_2":
                MainGame.gameObject.GetComponent<MainGame>().GirlState = 1;
                break;
            case "Button_3":
                MainGame.gameObject.GetComponent<MainGame>().GirlState = 2;
                break;
        }

        // Each parent index is one lower than its object names, e.g. parent girl2 selects
        // girl3_small and girl3_big. An unknown parent keeps the previous pair.
        switch (gameObject.transform.parent.name)
        {
            case "girl0":
                MainGame.gameObject.GetComponent<MainGame>().Girl = GameObject.Find("girl1_small");
                MainGame.gameObject.GetComponent<MainGame>().Girl_Osawari = GameObject.Find("girl1_big");
                break;
            case "girl1":
                MainGame.gameObject.GetComponent<MainGame>().Girl = GameObject.Find("girl2_small");
                MainGame.gameObject.GetComponent<MainGame>().Girl_Osawari = GameObject.Find("girl2_big");
                break;
            case "girl2":
                MainGame.gameObject.GetComponent<MainGame>().Girl = GameObject.Find("girl3_small");
                MainGame.gameObject.GetComponent<MainGame>().Girl_Osawari = GameObject.Find("girl3_big");

                break;
		case "girl3":
			MainGame.gameObject.GetComponent<MainGame>().Girl = GameObject.Find("girl4_small");
			MainGame.gameObject.GetComponent<MainGame>().Girl_Osawari = GameObject.Find("girl4_big");

			break;
        }
        // Puts the Osawari object at y -200 and the small one at the origin, with z 101 and 99
        // setting their depth.
        MainGame.gameObject.GetComponent<MainGame>().Girl_Osawari.transform.position = new Vector3(0, -200, 101);
        MainGame.gameObject.GetComponent<MainGame>().Girl.transform.position = new Vector3(0, 0, 99);
    }
}
