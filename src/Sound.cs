/// <summary>
/// Holds the names of background music tracks and sound effects as string constants; the dialogs
/// pass SEButton to SoundManager.PlaySE on each button click, so a sound is chosen by one of these
/// names.
/// </summary>
public class Sound {

	public const string BGMGame1 = "bgm_game_1";
	public const string BGMGame2 = "bgm_game_2";
	public const string BGMGame3 = "bgm_game_3";
	public const string BGMGame4 = "bgm_game_4";
	public const string BGMGame5 = "bgm_game_5";
	public const string BGMGame6 = "bgm_game_6";
	public const string BGMOthers = "bgm_others";

	public const string SEGameFalling = "se_game_falling";
	public const string SEGameNoise = "se_game_noise";
	public const string SEGameSpeedDown = "se_game_speed_down";
	public const string SEGameSpeedUp = "se_game_speed_up";

	public const string SEResultFail = "se_result_fail";
	public const string SEResultSuccess = "se_result_success";

	public const string SEButton = "se_select_button";
	public const string SEGameStart = "se_select_gamestart";

}
