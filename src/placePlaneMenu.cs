/*
 * Leaderboard row that stays shifted 99999 units right until SetPlayerText moves it back and fills
 * its place, name and kill texts, found by child name.
 */
using UnityEngine;
using UnityEngine.UI;

public class placePlaneMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.Translate(Vector3.right * 99999);
    }

    public void SetPlayerText(int place, string nickname, int kills, bool bot)
    {
        // Expects one call after Start; each call moves the row 99999 left.
        transform.Translate(-Vector3.right * 99999);

        foreach (Transform child in transform)
        {
            if (child.name == "t_num")
            {
                child.GetComponent<Text>().text = "" + place;
            }
            if (child.name == "t_playerName")
            {
                child.GetComponent<Text>().text = nickname;
            }
            if (child.name == "t_playerKills")
            {
                child.GetComponent<Text>().text = "" + kills;
            }
        }
        // Non-bot rows get an opaque black background; bot rows keep their color.
        if (!bot)
        {
            GetComponent<Image>().color = new Color(0, 0, 0, 1);
        }
        
    }
}
