/*
 * Holds a warning ID and a sound ID set in the inspector; WarningElement uses them to match a
 * prefab and choose its sound.
 */
using UnityEngine;

public class WarningData : MonoBehaviour
{
	[SerializeField]
	private e_WarningID warningID;

	[SerializeField]
	private AudioId audioClip;
	
	public e_WarningID getWarnigID
	{
		get { return warningID; }
	}
	
	public AudioId GetAudioID
	{
		get { return audioClip; }
	}	
	
	public bool HasAudioID()
	{
		return true;
	}
}
