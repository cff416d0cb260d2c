/*
 * Randomizes the menu sky on start: it finds the five objects SkySystems/line_0 to line_4, loads
 * nine sprites from Resources, and gives the five objects five consecutive sprites starting at a
 * random offset.
 */
using UnityEngine;

public class RandomStars : MonoBehaviour {

    public GameObject[] stars;
    public Sprite[] sprites;

	void Start () {

        stars = new GameObject[5];
        sprites = new Sprite[9];

        for (int i = 0; i < 5; i++)
        {
            stars[i] = GameObject.Find("SkySystems/line_" + i);
        }

        for (int j = 0; j < 9; j++)
        {
            // Sprite files are numbered from 01, so index j loads line_0 followed by j+1.
            sprites[j] = Resources.Load<Sprite>("Sprites/new startscreen/line_0" + (j+1));
        }

        // Range with int arguments excludes the upper bound, so the offset is 0 to 3 and the
        // highest index read is 3 + 4 = 7; for offset 2, line_0 to line_4 get sprites[2] to
        // sprites[6], the files numbered 03 to 07.
        int randomValue = UnityEngine.Random.Range(0, 4);

        switch (randomValue)
        { 
            case 0:
                for (int j = 0; j < 5; j++)
                {
                    stars[j].GetComponent<SpriteRenderer>().sprite = sprites[randomValue+j];
                }
                break;
            case 1:
                for (int j = 0; j < 5; j++)
                {
                    stars[j].GetComponent<SpriteRenderer>().sprite = sprites[randomValue + j];
                }
                break;
            case 2:
                for (int j = 0; j < 5; j++)
                {
                    stars[j].GetComponent<SpriteRenderer>().sprite = sprites[randomValue + j];
                }
                break;
            case 3: 
                for (int j = 0; j < 5; j++)
                {
                    stars[j].GetComponent<SpriteRenderer>().sprite = sprites[randomValue + j];
                }
                break;
            default:
                break;
        }
	}
}
