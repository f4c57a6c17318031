using UnityEngine;
using UnityEngine.UI;
#if UNITY_4_6
using UnityEngine.UI;
#endif
public class FullScreen : MonoBehaviour 
{
	private float w = 1280;
	private float h = 720;
    private int width;
    private int height;
    void Start() 
	{
        width = Screen.width;
        height = Screen.height;
        CanvasScaler scale = transform.GetComponent<CanvasScaler>();
        if (width / height < 2)
        {
            scale.matchWidthOrHeight = 0f;
        }
        else
        {
            scale.matchWidthOrHeight = 1f;
        }
    }

    void Update()
    {
    }
    void Awake()
    {
    }
}
