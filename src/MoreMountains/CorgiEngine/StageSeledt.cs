/*
 * Drives a stage-select screen by sliding a row of stage panels left or right, keeping the index
 * of the centered panel in CenterStage. ButtonPressed triggers a fade event and sets a direction
 * flag. Update then moves all panels together until the neighboring panel reaches the center, at
 * anchored x 0. After that it updates CenterStage and clears the flag. Start fills in stage-clear
 * flags and greys out and locks the button of the stage after any uncleared one.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.MMInterface;

namespace MoreMountains.CorgiEngine
{
    public class StageSeledt : MonoBehaviour
    {
        [Header("StagePanel")]
        public GameObject[] StagePanel;
        public GameObject[] JewelryOn;
        public GameObject[] ChaperJewelryOn;
        public GameObject[] StageIMG;
        public GameObject[] LockIMG;
        /// <summary>
        /// Index of the centered panel. Update keeps it between 0 and 5: left slides stop at 5 and
        /// right slides stop at 0.
        /// </summary>
        public int CenterStage;
        [Header("Fades")]
        public float FadeInDuration = 1f;
        public float FadeOutDuration = 1f;

        bool LeftOn;
        bool RightOn;
        /// <summary>
        /// Loop counter kept as a field and shared by Start and Update.
        /// </summary>
        int i;

        /// <summary>
        /// Sized for 24 stages, with 3 jewels per stage and 4 chapters. Only bStageClear is read
        /// here.
        /// </summary>
        bool[] bStageClear = new bool[24];
        bool[] GetJewelry= new bool[24*3];
        bool[] GetChapterJewelry = new bool[4];

        // Start is called before the first frame update
        void Start()
        {
            for (i = 0; i < 6; i++)
            {
                bStageClear[i] = true;

                // Locking acts on the following stage, i + 1. The i < 5 bound keeps that index at
                // 5 or below.
                if(bStageClear[i] == false && i < 5)
                {
                    StageIMG[i + 1].GetComponent<MMTouchButton>().enabled = false;
                    StageIMG[i + 1].GetComponent<Image>().color = new Color(0.2f, 0.2f, 0.2f, 1);
                    LockIMG[i + 1].SetActive(true);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (LeftOn == true)
            {
                if(CenterStage != 5)
                {
                    // Moving past a stage whose predecessor is uncleared is refused, and the slide
                    // is cancelled.
                    if (CenterStage != 0 && bStageClear[CenterStage-1] == false)
                    {
                        LeftOn = false;
                        return;
                    }


                    // MoveTowards targets a point only 100 units away, while the step limit is
                    // deltaTime * 10000 (about 167 at 60 fps). Each frame therefore moves every
                    // panel exactly 100 units. A neighbor at x 800 reaches 0 after 8 frames, and
                    // an offset that is not a multiple of 100 overshoots past 0.
                    if (StagePanel[CenterStage + 1].GetComponent<RectTransform>().anchoredPosition.x > 0)
                    {
                        for (i = 0; i < StagePanel.Length; i++)
                        {
                            StagePanel[i].GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(
                            StagePanel[i].GetComponent<RectTransform>().anchoredPosition,
                             new Vector2(StagePanel[i].GetComponent<RectTransform>().anchoredPosition.x - 100, 0)
                         , Time.deltaTime * 10000);
                        }
                    }
                    else
                    {
                        LeftOn = false;
                        CenterStage++;
                    }
                }
                else
                {
                    LeftOn = false;
                }
            }

            if (RightOn == true)
            {
                if (CenterStage != 0)
                {
                    // This mirrors the left slide. It runs while the previous panel is still left
                    // of center, moving 100 units per frame to the right.
                    if (StagePanel[CenterStage-1].GetComponent<RectTransform>().anchoredPosition.x < 0)
                    {
                        for (i = 0; i < StagePanel.Length; i++)
                        {
                            StagePanel[i].GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(
                            StagePanel[i].GetComponent<RectTransform>().anchoredPosition,
                             new Vector2(StagePanel[i].GetComponent<RectTransform>().anchoredPosition.x + 100, 0)
                         , Time.deltaTime * 10000);
                        }
                    }
                    else
                    {
                        RightOn = false;
                        CenterStage--;
                    }
                }
                else
                {
                    RightOn = false;
                }
            }
        }

        public virtual void ButtonPressed(GameObject button)
        {
            // The fade fires on every press, even when the slide will be refused at either end.
            MMEventManager.TriggerEvent(new MMFadeInEvent(FadeOutDuration));

            // Direction is chosen by the pressed object's name. Any other name only triggers the
            // fade.
            if (button.name == "Left")
            {
                LeftOn = true;
            }

            if (button.name == "Right")
            {
                RightOn = true;
            }
        }
    }
}
