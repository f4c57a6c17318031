using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.Sqlite;

#if UNITY_4_6
using UnityEngine.UI;
#endif
public class NumberTouchInput : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //手指滑动
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
               string x=Input.GetAxis("Mouse X")+"";
                print("手指滑动：" + x + "");

                if (float.Parse(x) > 1)
                {
                    Dropdown dp = GameObject.Find("Canvas/Report/Dropdown").GetComponent<Dropdown>();
                    int my_index = dp.value;
                    if (my_index<(dp.options.Count-1))
                    {
                        dp.value = my_index + 1;
                    }
                }
                else if (float.Parse(x) < -1)
                {
                    Dropdown dp2 = GameObject.Find("Canvas/Report/Dropdown").GetComponent<Dropdown>();
                    int my_index = dp2.value;
                    if (my_index>0)
                    {
                        dp2.value= my_index - 1;
                    }

                }
            }
        }

    }
}
