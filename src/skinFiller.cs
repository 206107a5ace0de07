/*
 * Builds a grid of skin icons under this object. It clones a template once per GameManager skin,
 * spaces the clones 70 units apart in rows of gridX, and sets the child named skin_ico to that
 * skin's Controll icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class skinFiller : MonoBehaviour
{
    public GameObject gridElement;
    Vector3 startPos;
    public int gridX;

    GameObject GameManager;

    int xx;
    int yy;

    // Use this for initialization
    void Start()
    {
        GameManager = GameObject.Find("GameManager");
        startPos = gridElement.transform.localPosition;

        int skinsCount = GameManager.GetComponent<GameManager>().Skins.Length;

        Debug.Log(skinsCount);
        for (int i = 0; i < skinsCount; i++)
        {
            // The wrap happens before placement: with gridX 4, indices 0–3 fill row 0 and index 4
            // starts row 1. A gridX of 0 or less puts every clone on its own row.
            if (xx > gridX - 1) { xx = 0; yy++; }
            GameObject a = Instantiate(gridElement, gridElement.transform.position, gridElement.transform.rotation);
            // Each clone is named after its skin index as text.
            a.name = i + "";

            a.transform.parent = transform;
            // Read after reparenting; the template's x scale over the clone's scales the 70-unit
            // spacing.
            float scaleCh = gridElement.transform.localScale.x / a.transform.localScale.x;
            a.transform.position += new Vector3(xx * 70 * scaleCh, -yy * 70 * scaleCh, 0);
            a.transform.localScale = gridElement.transform.localScale;

            foreach (Transform child in a.transform)
            {
                if (child.name == "skin_ico")
                {
                    child.GetComponent<Image>().sprite = GameManager.GetComponent<GameManager>().Skins[i].GetComponent<Controll>().Icon;
                    
                }
            }
            xx++;
        }
    }

}
