using UnityEngine;

/// <summary>
/// On its first Update, sizes this rect to the Canvas size times Size; it runs then and never
/// again.
/// </summary>
public class UIFullSize : MonoBehaviour
{
    public float Size = 1.0f;
    bool OnlyOne = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (OnlyOne)
        {
            // Needs an object named exactly Canvas in the scene.
            RectTransform CenterPos = GameObject.Find("Canvas").GetComponent<RectTransform>(); // 캔버스
            RectTransform _rect = GetComponent<RectTransform>();
            Vector2 fulldefaultsize = CenterPos.sizeDelta * Size;
            _rect.sizeDelta = fulldefaultsize;

            OnlyOne = false;
        }

    }
}
