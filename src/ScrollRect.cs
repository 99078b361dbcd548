using UnityEngine;

/// <summary>
/// Snaps a horizontal button carousel to the button nearest a center marker, but only while stage
/// selection is active and no drag is in progress. Update finds the nearest button each frame, and
/// LerpToBttn eases the panel toward it.
/// </summary>
public class ScrollRect : MonoBehaviour
{
	public RectTransform panel;

	public GameObject[] bttn;
	public RectTransform center;

	public float[] distance;
	public float[] distRePosition;

	private bool dragging = false;

	private bool StageSelect = false;

	private int bttnDistance;
	private int minButtonNum;
	private int bttnLenght;

	void Start()
	{
		bttnLenght = bttn.Length;
		distance = new float[bttnLenght];
		distRePosition = new float[bttnLenght];

		// Button spacing comes from the first two buttons, truncated to an int. At least two
		// buttons are needed, and the target positions assume even spacing.
		bttnDistance = (int)Mathf.Abs(bttn[1].GetComponent<RectTransform>().anchoredPosition.x - bttn[0].GetComponent<RectTransform>().anchoredPosition.x);
	}

	void Update()
	{
		if (StageSelect == false)
		{
			return;
		}

		for (int i = 0; i < bttn.Length; i++)
		{
			distRePosition[i] = center.GetComponent<RectTransform>().position.x - bttn[i].GetComponent<RectTransform>().position.x;
			distance[i] = Mathf.Abs(distRePosition[i]);
		}

		float minDistance = Mathf.Min(distance);

		for (int i = 0; i < bttn.Length; i++)
		{
			// When distances are equal, the later button wins.
			if (minDistance == distance[i])
			{
				minButtonNum = i;
			}
		}

		if (dragging == false)
		{
			// With a spacing of 300 and button 2 nearest, the panel eases toward x = -600. At 60
			// frames per second it moves about a sixth of the remaining gap each frame.
			LerpToBttn(minButtonNum * -bttnDistance);
		}
	}

	void LerpToBttn(int position)
	{
		float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
		Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

		panel.anchoredPosition = newPosition;
	}

	public void StartDrag()
	{
		dragging = true;
	}

	public void EndDrag()
	{
		dragging = false;
	}

	public void StartStageSelect()
	{
		StageSelect = true;
	}

	public void EndStageSelect()
	{
		StageSelect = false;
	}
}
