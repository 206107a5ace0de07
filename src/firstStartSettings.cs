/*
 * Seeds default PlayerPrefs on first launch: a random nickname, stage, level, first skin and hat,
 * and 300 Gold. It then sets FirstStart so later launches skip this.
 */
using UnityEngine;

public class firstStartSettings : MonoBehaviour
{
    void Awake()
    {
        // GetInt gives 0 for a missing key, so an unset FirstStart means first launch.
        if (PlayerPrefs.GetInt("FirstStart") == 0)
        {
            Debug.Log("随机姓名");
            // Integer Random.Range excludes its upper bound, giving 1111 to 9998.
            PlayerPrefs.SetString("Nickname", "玩家" + Random.Range(1111, 9999));
            PlayerPrefs.SetInt("CurrentStage", 1);
            PlayerPrefs.SetInt("Skin0", 1);
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("Hat0", 1);
            PlayerPrefs.SetInt("Hat3",0);
            PlayerPrefs.SetInt("Gold", 300);
            PlayerPrefs.SetInt("FirstStart", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
