/*
 * A serializable pair of sprite packer actions, add or remove a sprite, with implicit values 0 and
 * 1.
 */
namespace SimpleSpritePacker
{
	[System.Serializable] public enum SPActionType { Sprite_Add, Sprite_Remove };
}
