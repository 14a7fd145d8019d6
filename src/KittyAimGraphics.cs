/*
 * Moves the kitty skeleton's bow bone toward the current aim point, easing it on each move, and
 * exposes the bone's local direction as the shooting direction.
 */
using UnityEngine;
using Spine.Unity;

 using Spine.Unity.Examples;

public class KittyAimGraphics : ExtendedBehaviour
{
	[SerializeField]
	private SkeletonAnimation kittySkeleton;

	[Header("Bow")]
	[SpineBone(dataField: "skeletonAnimation")]
	[SerializeField]
	private string bowBoneName;
	Spine.Bone bowBone;

	void Awake()
	{
		bowBone = kittySkeleton.Skeleton.FindBone(bowBoneName);
		bowBone.SetPosition(Vector2.up * 10);
	}

	public void OnPointerDown(KittyAim.AimData aimData)
	{
	
	}

	public void OnPointerMove(KittyAim.AimData aimData)
	{
		// The lerp factor scales with frame time; at 60 fps it is 0.7 per frame, so the bone
		// covers 70% of the remaining gap each frame.
		bowBone.SetPosition(Vector2.Lerp(bowBone.GetLocalPosition(), aimData.AimPoint, 0.7f * Time.deltaTime * 60));
	}

	public void OnPointerUp(KittyAim.AimData aimData)
	{

	}

	public Vector3 GetDir()
	{
		return bowBone.GetLocalPosition().normalized;
	}
}
