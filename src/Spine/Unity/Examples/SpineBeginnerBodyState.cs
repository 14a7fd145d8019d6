/*
 * Three body states for a Spine example character: idle, running and jumping.
 */
namespace Spine.Unity.Examples
{
	public enum SpineBeginnerBodyState
	{
		Idle = 0,
		Running = 1,
		Jumping = 2,
	}
}
