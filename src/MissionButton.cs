using UnityEngine;

// An entry of the mission list; a button that is not enabled takes no click.
public class MissionButton : MonoBehaviour
{
	public StyleGirlController controller;
	public int MissionID;
	public SpriteText nameText;
	public SpriteText numberText;
	public SpriteText timeText;
	public UIButton button;

	void OnClick()
	{
		if (button.controlIsEnabled)
		{
			// Tests pass BeginMission zero-based ids, while the list labels mission 1 as "2.".
			controller.BeginMission(MissionID);
		}
	}
}
