/*
 * Holds only a reference to a SpriteText, named descriptionText.
 */
using UnityEngine;

public class MissionBox : MonoBehaviour
{
	public SpriteText descriptionText;
}
