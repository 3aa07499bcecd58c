using UnityEngine;
using Prime31;

/// <summary>
/// Main screen: sets the bottom back-key code, polls the back key, plays sounds, runs the ads and
/// closes the main panels.
/// </summary>
public class GameMain_Scr : MonoBehaviour {
	private static GameMain_Scr s_Instance = null; 
	public static GameMain_Scr instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GameMain_Scr)) as GameMain_Scr;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("GameMain_Scr");
				s_Instance = obj.AddComponent(typeof (GameMain_Scr)) as GameMain_Scr;
			}
			
			return s_Instance;
		}
	}

	//메인 화면 패널
	public GameObject GameInfo_Panel;
	public GameObject WorldRank_Panel;
	public GameObject Help_Panel;
	public GameObject Info_Free_Menu;
	public GameObject Upgrade_Popup;
	//전면 광고 카운트
	[HideInInspector]
	public int game_interstitial_cnt;

	void OnApplicationQuit() {
		s_Instance = null;
	}

	void Start () {
		// 저장 데이터를 먼저 불러옴 (랭킹 요청의 계정 ID).
		GameMgr.instance.gamesave_information();
		// Code 0 stays at the bottom of the back-key stack: back on the main screen asks to quit.
		GameMgr.instance.System_Backkey_insert(0);
	}

	void Update () {
		GameMgr.instance.System_Backkey();
	}

	// Sound
	public void Game_Sound_On(int n) {
		GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/effect/effect" + n) as AudioClip);
	}

	public void Sound_Off() {
		GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/effect/popup") as AudioClip);
	}

	// AdMob
	public void Banner_Request() {
		AdMob.CreateBanner();
	}

	public void Banner_Hide() {
		AdMob.HideBanner();
	}

	public void Interstitial_Request() {
		AdMob.RequestInterstitial();
	}

	public void Interstitial_Display() {
		AdMob.DisplayInterstitial();
	}

	// 게임 종료 팝업 (뒤로가기 0)
	public void Tnk_Exit_Prepare() {
		// Popup number 1 carries the banner; Popup_Destroy hides it again.
		GlobalVars.Gpopup_num = 1;
		Banner_Request();
		GameMgr.instance.Popup1(false, false, true, true, "게임을 종료하시겠습니까?");
	}

	// 점수 화면 닫기 (뒤로가기 3)
	public void Start_Btn_Close() {
		GamePlay_Scr.instance.PrefabPlay.transform.Find("Game_Score").gameObject.SetActive(false);
		GlobalVars.GAME_STATUS = GlobalVars.READY;
		Banner_Hide();
		GameMgr.instance.System_Backkey_delete();
	}

	// 패널 닫기
	public void GameInfo_Btn_Close() {
		GameInfo_Panel.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void WorldRank_Btn_Close() {
		WorldRank_Panel.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Help_Btn_Close() {
		Help_Panel.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Info_Free_Menu_Close() {
		Info_Free_Menu.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Upgrade_Popup_Close() {
		Upgrade_Popup.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}
}
