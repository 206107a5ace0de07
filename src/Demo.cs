/*
 * Demo buttons that forward to the ADManager and PayManager singletons and show a PlayerPrefs
 * count in goodnum. Ad and purchase results arrive as callbacks, and null is passed where a second
 * callback is accepted.
 */
using UnityEngine;
using UnityEngine.UI;


public class Demo : MonoBehaviour
{
    public Text goodnum;

    public GameObject menu;

    private void Awake()
    {
        goodnum.text = PlayerPrefs.GetInt("Gold") + "";
    }

    private void Start()
    {
        // Both calls are scheduled by method name: the menu hides after 2 seconds and reappears
        // after 4.
        Invoke("hide",2);
        Invoke("show", 4);
    }

    void hide()
    {
        menu.SetActive(false);
    }

    void show()
    {
        menu.SetActive(true);
    }

    public void showInsert( ){
        ADManager._instance.showInsert();
    }

    public void showVideo()
    {
        ADManager._instance.showVideo(()=> {
            print("这里写获得奖励的方法");
            // A finished rewarded video goes through orderSuccess with id 2, which adds 200 Gold.
            orderSuccess(2);
        },null);
    }

    public void showBanner()
    {
        ADManager._instance.showBanner();
    }

    public void pay(int id)
    {
        PayManager._instance.pay(id,2,"add",()=> {
            print("这里写获得奖励的方法");
            // The purchase reward counts under its own key, so after a purchase the label shows
            // that count, not Gold.
            PlayerPrefs.SetInt("gooditme", PlayerPrefs.GetInt("gooditme") + 1);
            goodnum.text = PlayerPrefs.GetInt("gooditme") + "";
        },null);
    }

   public void orderSuccess(int id)
    {
        // Only id 2 rewards; for example 300 Gold becomes 500 and the label is refreshed. Any
        // other id does nothing.
        if (id == 2)
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 200);
            goodnum.text = PlayerPrefs.GetInt("Gold") + "";
        }
    }

    public void more()
    {
        ADManager._instance.more();
    }
    public void yszc()
    {
        ADManager._instance.yizc();
    }

    public void exitgame()
    {
        ADManager._instance.exitGame();
    }

    public void enterGameCenter()
    {
        ADManager._instance.enterVivoGameCenter(()=> {
           print("获得奖励");
        });
    }
}
