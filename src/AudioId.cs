/*
 * Maps each sound and music cue to a numeric id and, through a System.ComponentModel Description
 * attribute, to a slash-separated path under Audio/Music or Audio/Sound. Every value is set
 * explicitly and does not follow declaration order. The ids cover 0 through 24 with each number
 * used once, so a new member needs 25 or higher to keep two cues from sharing an id.
 */
using System.ComponentModel;

public enum AudioId
{
	/// <summary>
	/// The music entries come first but hold ids 1, 3 and 22, while ClickSound below is 0, so
	/// declaration order and value order differ.
	/// </summary>
	[Description("Audio/Music/menu/loop")]
	Menu_loopMusic = 1,
	[Description("Audio/Music/action/loop")]
	Action_loopMusic = 3,
	[Description("Audio/Music/defeat")]
	DefeatMusic = 22,
	[Description("Audio/Sound/UI/basic_click")]
	ClickSound = 0,
	[Description("Audio/Sound/action/blob_jump")]
	JumpSound = 2,
	[Description("Audio/Sound/Combo/standard_combo")]
	Action_combo0Sound = 4,
	[Description("Audio/Sound/Combo/super_combo")]
	Action_combo1Sound = 5,
	[Description("Audio/Sound/Combo/mega_combo")]
	Action_combo2Sound = 6,
	[Description("Audio/Sound/Combo/meow_combo")]
	Action_combo3Sound = 7,
	[Description("Audio/Sound/Knight_VO/GotCola")]
	Meoki_Got_Cola_VO = 8,
	[Description("Audio/Sound/Knight_VO/Attack")]
	Meoki_Attack_VO = 9,
	[Description("Audio/Sound/UI/start_btn_sound")]
	Start_Sound_VO = 10,
	[Description("Audio/Sound/Renlania_Defeated")]
	Renlania_Defeated_VO = 11,
	[Description("Audio/Sound/action/bow_shoot")]
	Renlania_Shoot_Bow_VO = 12,
	[Description("Audio/Sound/action/barrier_spawn")]
	Monster_Barrier_Spawn = 13,
	[Description("Audio/Sound/action/destroyer_attack")]
	Monster_Destroyer_Attack = 14,
	[Description("Audio/Sound/action/destroyer_charge")]
	Monster_Destroyer_Charge = 15,
	[Description("Audio/Sound/action/revive")]
	Kitty_Revive = 16,
	[Description("Audio/Sound/action/flyer_lands")]
	Monster_Flyer_Spawn = 17,
	[Description("Audio/Sound/action/generic_blob_death")]
	Monster_Death_Default = 18,
	[Description("Audio/Sound/action/barrier_hit")]
	Monster_Barrier_Hit = 19,
	[Description("Audio/Sound/messages/next_battle")]
	Warning_Next_Battle = 20,
	[Description("Audio/Sound/messages/epic_battle")]
	Warning_Epic_Battle = 21,
	[Description("Audio/Sound/Renlania_Attack")]
	Renlania_Attack_Effect = 23,
	[Description("Audio/Sound/UI/cat_gigle")]
	Meoki_Gigle = 24,
}
