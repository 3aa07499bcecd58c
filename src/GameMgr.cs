/*
 * Loads saved player values and checks them, routes the Android back key, sizes the UI root for
 * the screen orientation, and sends HTTP requests. It also caches downloaded textures and opens
 * and closes popup, toast, loading and picture prefabs. Every overlay opener pushes a back-key
 * code onto a shared stack and its matching close pops it, so the code on top decides what Escape
 * does. HTTP outcomes come back through public flags and ResultJson_Data, not return values, and
 * each request's arguments are kept so the retry popup can resend them. Saved values reach
 * GlobalVars through gamesave_information, which the medal routines call before and after writing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System;
using SimpleJSON;
using JsonFx.Json;

/// <summary>
/// Other scripts reach this manager through the static instance property; the HideInInspector
/// fields stay public so they can read request results and the overlay objects directly.
/// </summary>
public class GameMgr : MonoBehaviour {
	//프리팹 생성 루트
	public GameObject PrefabRoot;
	//화면 방향 체크 변수
	[HideInInspector] public bool System_Landscape_Chk;
	[HideInInspector] public bool System_Portrait_Chk;
	//뒤로가기 코드 저장 변수
	int Backkey_Num;
	/// <summary>
	/// Filled lazily by the instance getter and cleared in OnApplicationQuit.
	/// </summary>
	private static GameMgr s_Instance = null;
	/// <summary>
	/// True while httpdata_send runs; a second request started meanwhile ends at once without
	/// sending, so callers must wait for the result flags before starting another.
	/// </summary>
	bool IsProcessing;
	//서버 결과 변수
	[HideInInspector] public string ResultJson_Data;
	/// <summary>
	/// At most one of these flags is set per request: success when the reply's result field is
	/// above zero, fail otherwise; both stay false while waiting, on a connection error, or when
	/// the reply cannot be parsed.
	/// </summary>
	[HideInInspector] public bool http_result_success_chk;
	[HideInInspector] public bool http_result_fail_chk;
	//서버 결과 재시도 변수
	[HideInInspector] public int http_retry_save_cmd = 0;
	/// <summary>
	/// The retry fields copy the last httpdata_send arguments so Popup_Accept can resend the same
	/// request when the user confirms popup 80.
	/// </summary>
	[HideInInspector] public string http_retry_save_weburl = null;
	[HideInInspector] public WWWForm http_retry_save_data = null;
	[HideInInspector] public bool http_retry_save_file = false;
	[HideInInspector] public bool http_retry_orientation_type = false;

	//유니버셜 디자인 사이즈
	int aspectRatioWidth = 1280;
	/// <summary>
	/// Design resolution of 1280x720; the orientation methods compare its ratio with the screen
	/// ratio to choose UIRoot.manualHeight.
	/// </summary>
	int aspectRatioHeight = 720;

	//뒤로가기 및 윈도우 종료 코드 배열
	List<int> Save_Backkey_List = new List<int>();
	//임시 PopUp 루트
	GameObject temp_popup;
	//임시 Toast 루트
	GameObject temp_toast;
	//임시 사진 선택 루트
	GameObject temp_pic_choice;
	//임시 사진 프리팹
	GameObject temp_picture;
	//임시 로딩바 루트
	[HideInInspector] public GameObject temp_loding_obj;
	//임시 배경 프리팹 루트
	[HideInInspector] public GameObject temp_background_obj;
	// Image Cache
	Dictionary<string, Texture2D> imageCache = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Holds in-flight downloads keyed by URL, so concurrent texture loads of one URL wait on the
	/// same WWW; imageCache keeps finished textures for the life of this object.
	/// </summary>
	Dictionary<string, WWW> requestCache = new Dictionary<string, WWW> ();


	// GameMgr Instance
	public static GameMgr instance
	{
		get
		{
			// Looks for an existing GameMgr in the scene first, and only when none is found builds
			// a new GameObject named GameMgr to host one.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType( typeof( GameMgr ) ) as GameMgr;
			}
			
			if(s_Instance == null)
			{
				var go = new GameObject("GameMgr");
				s_Instance = go.AddComponent( typeof( GameMgr ) ) as GameMgr;
			}
			
			return s_Instance;
		}
	}

	// GameObject 소멸.
	void OnApplicationQuit()
	{
		// Drops the static reference when the application quits.
		s_Instance = null;
	}




	// SaveData Flag Check Function
	// SaveData Flag Check Function
	// SaveData Flag Check Function
	// SaveData Flag Check Function

	// SaveData Flag Check
	public void gamesave_information() {

		//SaveData User_Account_Id
		if (PlayerPrefs.HasKey("User_Account_Id")) {
			// Each block copies a stored value into GlobalVars when its key exists; when the key
			// is missing the default is only written to PlayerPrefs, so the GlobalVars field keeps
			// its old value until a later call reads the key back.
			GlobalVars.Gaccount_id = PlayerPrefs.GetString("User_Account_Id");
		}
		else
		{	PlayerPrefs.SetString("User_Account_Id",GlobalVars.Ggame_type.ToString() + SystemInfo.deviceUniqueIdentifier);		}

		//SaveData User_Reg_Score_Chk
		if (PlayerPrefs.HasKey("User_Reg_Score_Chk")) {
			GlobalVars.Guser_reg_score_chk = PlayerPrefs.GetInt("User_Reg_Score_Chk");
		}
		else
		{	PlayerPrefs.SetInt("User_Reg_Score_Chk", 0);	}

		//SaveData User_Best_Score
		if (PlayerPrefs.HasKey("User_Best_Score")) {
			GlobalVars.Guser_best_score = PlayerPrefs.GetInt("User_Best_Score");
		}
		else
		{	PlayerPrefs.SetInt("User_Best_Score", 0);	}

		//SaveData User_Score_List
		var data1 = LoadData<post_score_entry>("User_Score_List");
		// LoadData returns null only when the .dat file does not exist; an existing file, even one
		// holding an empty array, counts as present and is read a second time into GlobalVars.
		if (data1 != null) {
			GlobalVars.Guser_score_List = LoadData<post_score_entry>("User_Score_List");
		}
		else {
			// With no file the list is cleared and written out so the next call finds it, then
			// every PlayerPrefs key is deleted, including keys set earlier in this method.
			GlobalVars.Guser_score_List.Clear();
			SaveData("User_Score_List", GlobalVars.Guser_score_List);
			PlayerPrefs.DeleteAll();
		}

		//SaveData User_Gold_Medal
		if (PlayerPrefs.HasKey("User_Gold_Medal")) {
			GlobalVars.Guser_gold_medal = PlayerPrefs.GetInt("User_Gold_Medal");
		}
		else
		{	PlayerPrefs.SetInt("User_Gold_Medal", 0);	}

		//SaveData User_Silver_Medal
		if (PlayerPrefs.HasKey("User_Silver_Medal")) {
			// Silver and bronze start at 10 with check values of 5 and 2.5, which fit the rule in
			// Hack_Prevent_Medal_Chk: 5 * 2 = 10 and 2.5 * 4 = 10. Gold starts at 0 with checks of
			// 0.
			GlobalVars.Guser_silver_medal = PlayerPrefs.GetInt("User_Silver_Medal");
		}
		else
		{	PlayerPrefs.SetInt("User_Silver_Medal", 10);	}

		//SaveData User_Bronze_Medal
		if (PlayerPrefs.HasKey("User_Bronze_Medal")) {
			GlobalVars.Guser_bronze_medal = PlayerPrefs.GetInt("User_Bronze_Medal");
		}
		else
		{	PlayerPrefs.SetInt("User_Bronze_Medal", 10);	}


		//SaveData Hack_Prevent_Gold5
		if (PlayerPrefs.HasKey("Hack_Prevent_Gold5")) {
			// The six Hack_Prevent values are floats holding half and a quarter of each medal
			// count, as written by Hack_Prevent_Medal_Make.
			GlobalVars.Ghack_prevent_gold5 = PlayerPrefs.GetFloat("Hack_Prevent_Gold5");
		}
		else
		{	PlayerPrefs.SetFloat("Hack_Prevent_Gold5", 0);	}

		//SaveData Hack_Prevent_Silver5
		if (PlayerPrefs.HasKey("Hack_Prevent_Silver5")) {
			GlobalVars.Ghack_prevent_silver5 = PlayerPrefs.GetFloat("Hack_Prevent_Silver5");
		}
		else
		{	PlayerPrefs.SetFloat("Hack_Prevent_Silver5", 5);	}
		
		//SaveData Hack_Prevent_Bronze5
		if (PlayerPrefs.HasKey("Hack_Prevent_Bronze5")) {
			GlobalVars.Ghack_prevent_bronze5 = PlayerPrefs.GetFloat("Hack_Prevent_Bronze5");
		}
		else
		{	PlayerPrefs.SetFloat("Hack_Prevent_Bronze5", 5);	}
		
		
		//SaveData Hack_Prevent_Gold25
		if (PlayerPrefs.HasKey("Hack_Prevent_Gold25")) {
			GlobalVars.Ghack_prevent_gold25 = PlayerPrefs.GetFloat("Hack_Prevent_Gold25");
		}
		else
		{	PlayerPrefs.SetFloat("Hack_Prevent_Gold25", 0);	}
		
		//SaveData Hack_Prevent_Silver25
		if (PlayerPrefs.HasKey("Hack_Prevent_Silver25")) {
			GlobalVars.Ghack_prevent_silver25 = PlayerPrefs.GetFloat("Hack_Prevent_Silver25");
		}
		else
		{	PlayerPrefs.SetFloat("Hack_Prevent_Silver25", 2.5f);	}
		
		//SaveData Hack_Prevent_Bronze25
		if (PlayerPrefs.HasKey("Hack_Prevent_Bronze25")) {
			GlobalVars.Ghack_prevent_bronze25 = PlayerPrefs.GetFloat("Hack_Prevent_Bronze25");
		}
		else
		{	PlayerPrefs.SetFloat("Hack_Prevent_Bronze25", 2.5f);	}



		//SaveData User_Item1_Cnt
		if (PlayerPrefs.HasKey("User_Item1_Cnt")) {
			GlobalVars.Guser_item1_cnt = PlayerPrefs.GetInt("User_Item1_Cnt");
		}
		else
		{	PlayerPrefs.SetInt("User_Item1_Cnt", 0);	}

		//SaveData User_Item2_Cnt
		if (PlayerPrefs.HasKey("User_Item2_Cnt")) {
			GlobalVars.Guser_item2_cnt = PlayerPrefs.GetInt("User_Item2_Cnt");
		}
		else
		{	PlayerPrefs.SetInt("User_Item2_Cnt", 0);	}

		//SaveData User_Item3_Cnt
		if (PlayerPrefs.HasKey("User_Item3_Cnt")) {
			GlobalVars.Guser_item3_cnt = PlayerPrefs.GetInt("User_Item3_Cnt");
		}
		else
		{	PlayerPrefs.SetInt("User_Item3_Cnt", 0);	}

		//SaveData User_Item4_Cnt
		if (PlayerPrefs.HasKey("User_Item4_Cnt")) {
			GlobalVars.Guser_item4_cnt = PlayerPrefs.GetInt("User_Item4_Cnt");
		}
		else
		{	PlayerPrefs.SetInt("User_Item4_Cnt", 0);	}



		//SaveData Rader_Upgrade_Cnt
		if (PlayerPrefs.HasKey("Rader_Upgrade_Cnt")) {
			// Both radar keys default to 1 rather than 0.
			GlobalVars.Grader_upgrade_cnt = PlayerPrefs.GetInt("Rader_Upgrade_Cnt");
		}
		else
		{	PlayerPrefs.SetInt("Rader_Upgrade_Cnt", 1);	}

		//SaveData Rader_Use_Chk
		if (PlayerPrefs.HasKey("Rader_Use_Chk")) {
			GlobalVars.Grader_use_chk = PlayerPrefs.GetInt("Rader_Use_Chk");
		}
		else
		{	PlayerPrefs.SetInt("Rader_Use_Chk", 1);	}
	}

	// Hack_Prevent_Medal
	public void Hack_Prevent_Medal_Make() {
		// Reads the stored counts first so the check values come from them. It then writes half
		// and a quarter of each count, and the second gamesave_information call loads those floats
		// into GlobalVars for Hack_Prevent_Medal_Chk. Example: 7 gold medals give 3.5 and 1.75.
		gamesave_information();

		PlayerPrefs.SetFloat("Hack_Prevent_Gold5", GlobalVars.Guser_gold_medal / 2f);
		PlayerPrefs.SetFloat("Hack_Prevent_Gold25", GlobalVars.Guser_gold_medal / 4f);

		PlayerPrefs.SetFloat("Hack_Prevent_Silver5", GlobalVars.Guser_silver_medal / 2f);
		PlayerPrefs.SetFloat("Hack_Prevent_Silver25", GlobalVars.Guser_silver_medal / 4f);

		PlayerPrefs.SetFloat("Hack_Prevent_Bronze5", GlobalVars.Guser_bronze_medal / 2f);
		PlayerPrefs.SetFloat("Hack_Prevent_Bronze25", GlobalVars.Guser_bronze_medal / 4f);

		gamesave_information();
	}

	/// <summary>
	/// Returns true when any medal count differs from either check value multiplied back, the half
	/// by 2 or the quarter by 4. Example: 10 silver with checks 5 and 2.5 passes, while 12 silver
	/// with the same checks sets the flag. It reads GlobalVars only, so the values must already be
	/// loaded.
	/// </summary>
	public bool Hack_Prevent_Medal_Chk() {
		bool Medal_Hack_Chk = false;

		if ((GlobalVars.Guser_gold_medal != (GlobalVars.Ghack_prevent_gold5 * 2))||(GlobalVars.Guser_gold_medal != (GlobalVars.Ghack_prevent_gold25 * 4))) {
			Medal_Hack_Chk = true;
		}
		if ((GlobalVars.Guser_silver_medal != (GlobalVars.Ghack_prevent_silver5 * 2))||(GlobalVars.Guser_silver_medal != (GlobalVars.Ghack_prevent_silver25 * 4))) {
			Medal_Hack_Chk = true;
		}
		if ((GlobalVars.Guser_bronze_medal != (GlobalVars.Ghack_prevent_bronze5 * 2))||(GlobalVars.Guser_bronze_medal != (GlobalVars.Ghack_prevent_bronze25 * 4))) {
			Medal_Hack_Chk = true;
		}
		return Medal_Hack_Chk;
	}

	/// <summary>
	/// Rebuilds each medal count from its check values. If half times 2 equals quarter times 4, the
	/// count becomes that product cast to int; otherwise the count and both checks are reset to 0.
	/// Example: 5 and 2.5 give 10 silver, while 5 and 2.0 give 0.
	/// </summary>
	public void Hack_Prevent_Medal_Init() {
		gamesave_information();

		if ((GlobalVars.Ghack_prevent_gold5 * 2) == (GlobalVars.Ghack_prevent_gold25 * 4)) {
			PlayerPrefs.SetInt("User_Gold_Medal", (int)(GlobalVars.Ghack_prevent_gold5 * 2));
		}
		else {
			PlayerPrefs.SetInt("User_Gold_Medal", 0);
			PlayerPrefs.SetFloat("Hack_Prevent_Gold5", 0);
			PlayerPrefs.SetFloat("Hack_Prevent_Gold25", 0);
		}
		
		if ((GlobalVars.Ghack_prevent_silver5 * 2) == (GlobalVars.Ghack_prevent_silver25 * 4)) {
			PlayerPrefs.SetInt("User_Silver_Medal", (int)(GlobalVars.Ghack_prevent_silver5 * 2));
		}
		else {
			PlayerPrefs.SetInt("User_Silver_Medal", 0);
			PlayerPrefs.SetFloat("Hack_Prevent_Silver5", 0);
			PlayerPrefs.SetFloat("Hack_Prevent_Silver25", 0);
		}
		
		if ((GlobalVars.Ghack_prevent_bronze5 * 2) == (GlobalVars.Ghack_prevent_bronze25 * 4)) {
			PlayerPrefs.SetInt("User_Bronze_Medal", (int)(GlobalVars.Ghack_prevent_bronze5 * 2));
		}
		else {
			PlayerPrefs.SetInt("User_Bronze_Medal", 0);
			PlayerPrefs.SetFloat("Hack_Prevent_Bronze5", 0);
			PlayerPrefs.SetFloat("Hack_Prevent_Bronze25", 0);
		}

		gamesave_information();
	}

	// System_Script
	// System_Script
	// System_Script
	// System_Script

	public void System_Backkey_insert(int temp_num) {
		Save_Backkey_List.Add(temp_num);
		Backkey_Num = temp_num;
	}
	
	/// <summary>
	/// Pops the top code unless it is the only one, so the bottom entry stays, then makes the new
	/// top current. Example: a stack of 0, 3, 70 becomes 0, 3, and Escape then runs
	/// Start_Btn_Close.
	/// </summary>
	public void System_Backkey_delete() {
		if (Save_Backkey_List.Count > 1) {
			Save_Backkey_List.RemoveAt(Save_Backkey_List.Count - 1);
		}
		Backkey_Num = Save_Backkey_List[Save_Backkey_List.Count - 1];
	}
	
	/// <summary>
	/// Acts only on Android in the frame Escape is released, so it must be called every frame. It
	/// runs the close action for the current code; 1, 2, 14, 15, 99 and codes not listed do
	/// nothing, which keeps Escape inert while a code-99 overlay is on top.
	/// </summary>
	public void System_Backkey() {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				switch (Backkey_Num) {
				case 0:
					GameMain_Scr.instance.Tnk_Exit_Prepare();
					break;
				case 1:
					break;
				case 2:
					break;
				case 3:
					GameMain_Scr.instance.Start_Btn_Close();
					break;
				case 4:
					GameMain_Scr.instance.GameInfo_Btn_Close();
					break;
				case 5:
					GameMain_Scr.instance.WorldRank_Btn_Close();
					break;
				case 6:
					GameMain_Scr.instance.Help_Btn_Close();
					break;
				case 7:
					GameMain_Scr.instance.Info_Free_Menu_Close();
					break;
				case 8:
					GameMain_Scr.instance.Upgrade_Popup_Close();
					break;
				case 11:
					WorldRank_Scr.instance.WorldRanking_Btn_Close();
					break;
				case 12:
					WorldRank_Scr.instance.WorldFame_Btn_Close();
					break;
				case 13:
					WorldRank_Scr.instance.WorldHelp_Btn_Close();
					break;
				case 14:
					break;
				case 15:
					break;
				case 30:
					WorldRank_Scr.instance.Rank_Popup1_Close();
					break;
				case 31:
					WorldRank_Scr.instance.Rank_Popup2_Close();
					break;
				case 32:
					WorldRank_Scr.instance.Rank_Report_Close();
					break;
				case 33:
					WorldRank_Scr.instance.Rank_Question_Close();
					break;
				case 40:
					WorldRank_Scr.instance.Rank_Help_Popup_Close();
					break;
				case 70:
					// Codes 70, 71 and 73 close this class's own overlays through methods that
					// also pop the back-key code.
					Popup_Destroy();
					break;
				case 71:
					Toast_Destroy();
					break;
				case 72:
					// Code 72 is pushed by Popup_Pic_Choice_Open; the close goes through
					// Popup_Pic_Choice_Scr only while the choice prefab still exists.
					if (temp_pic_choice != null) {
						Popup_Pic_Choice_Scr.instance.Close_OnClick();
					}
					break;
				case 73:
					Popup_Picture_Close();
					break;
				case 99:
					break;
				}
			}
		}
	}


	// System_Landscape_LandscapeLeft
	public void System_Orientation_LandscapeLeft() {
		// Fits the 1280x720 layout to the screen: a screen narrower than 16:9 gets a taller
		// virtual height. Example: 1024x768 has ratio 1.333, below 1.778, so manualHeight =
		// floor(1280 / 1.333) = 960; a 2340x1080 screen is wider and keeps 720.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		// Requires a scene object named UI Root carrying a UIRoot component.
		var root = GameObject.Find("UI Root").GetComponent<UIRoot>();
		
		var aspectRatio = ((float)aspectRatioWidth) / aspectRatioHeight;
		var screenAspectRatio = ((float)Screen.width) / Screen.height;
		
		if(aspectRatio > screenAspectRatio)
		{
			var mh = Mathf.FloorToInt(aspectRatioWidth / screenAspectRatio);
			root.manualHeight = mh;
		}
		else
		{
			root.manualHeight = aspectRatioHeight;
		}
	}
	
	// System_Portrait
	public void System_Orientation_Portrait() {
		// Same fit with width and height swapped, using a design ratio of 720 / 1280 = 0.5625.
		// Example: a 1080x2340 screen has ratio 0.4615, so manualHeight = floor(720 / 0.4615) =
		// 1560; a 768x1024 screen at 0.75 keeps 1280.
		Screen.orientation = ScreenOrientation.Portrait;
		
		var root = GameObject.Find("UI Root").GetComponent<UIRoot>();
		
		var aspectRatio = ((float)aspectRatioHeight) / aspectRatioWidth;
		var screenAspectRatio = ((float)Screen.width) / Screen.height;
		
		if(aspectRatio > screenAspectRatio)
		{
			var mh = Mathf.FloorToInt(aspectRatioHeight / screenAspectRatio);
			root.manualHeight = mh;
		}
		else {
			root.manualHeight = aspectRatioWidth;
		}
	}



	// 저장 데이터 생성
	public string pathForDocumentsFile(string filename) {
		// On iOS the file goes straight into persistentDataPath. Android and all other platforms
		// drop the last path segment and use the parent folder of persistentDataPath or dataPath.
		// Example: a dataPath of /x/y/Assets saves to /x/y/User_Score_List.dat.
		string savePath = null;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			savePath = System.IO.Path.Combine(Application.persistentDataPath, filename);
		}
		else if(Application.platform == RuntimePlatform.Android) {
			string tempPath = Application.persistentDataPath;
			tempPath = tempPath.Substring(0, tempPath.LastIndexOf('/'));
			savePath = System.IO.Path.Combine(tempPath, filename);
		}
		else {
			string tempPath = Application.dataPath;
			tempPath = tempPath.Substring(0, tempPath.LastIndexOf('/'));
			savePath = System.IO.Path.Combine(tempPath, filename);
		}
		return savePath;
	}


	// 1. 클래스를 Json Format으로 Serialize
	// 2. FileMade 이름.dat로 파일 생성
	public void SaveData(string file_Name, object tmp_list)
	{
		//Class 구조 Serialize 처리.
		string temp_str = JsonWriter.Serialize(tmp_list);
		
		//데이터 파일 생성. 해당 이름이 존재하지 않을 시 해당 이름대로 파일 생성.
		Stream saveFileStream = File.Open(pathForDocumentsFile(file_Name + ".dat"), FileMode.Create);
		// FileMode.Create replaces any existing file, so each save rewrites the whole object as
		// JSON plus a newline; LoadData reads it back as an array of T, so tmp_list must serialize
		// to a JSON array.
		StreamWriter strWriter = new StreamWriter(saveFileStream);
		//Json으로 Serialize 된 텍스트 파일로 저장.
		strWriter.WriteLine(temp_str);
		//데이터 저장.
		strWriter.Close();
		//파일 닫기.
		saveFileStream.Close();
	}


	// 1. 해당 파일 이름에 따른 파일을 불러옴.
	// 2. Json Format으로 Deserialize.
	// 3. 해당 데이터 List로 Retrun.
	public List<T> LoadData<T>(string file_Name) where T : class
	{
		// Returns null when the file is missing, which callers use to detect a first run;
		// otherwise it returns a list.
		if (File.Exists (pathForDocumentsFile (file_Name + ".dat"))) {
			Stream saveFileStream = File.Open(pathForDocumentsFile(file_Name + ".dat"), FileMode.Open);
			StreamReader strReader = new StreamReader(saveFileStream);
			
			string temp_str = strReader.ReadToEnd();
			
			// 스트림 닫기
			strReader.Close();
			// 파일 스트림 닫기
			saveFileStream.Close();

			//Json<-Class로 Serialize
			List<T> temp_list = new List<T>();
			if (temp_str != null) {
				// Content of one character or less yields an empty list without parsing;
				// SaveData's output for an empty list, [] plus a newline, is longer and parses to
				// an empty array.
				if (temp_str.Length > 1) {
					T[] tempArr = JsonReader.Deserialize<T[]>(temp_str);
					foreach (T temp in tempArr) {
						temp_list.Add(temp);
					}
				}
			}
			//저장된 결과 Return
			return temp_list;
		}
		return null;
	}


	// Http Data Return
	private void Clear_Http_Result() {
		// Resets the response, both flags and the retry fields, which httpdata_send then fills
		// again from its arguments.
		ResultJson_Data = null;
		http_retry_save_cmd = 0;
		http_retry_save_weburl = null;
		http_retry_save_data = null;
		http_retry_save_file = false;
		http_retry_orientation_type = false;
		http_result_success_chk = false;	http_result_fail_chk = false;
	}

	// Url, 파라메터 데이터를 전달 받음. 파라메터 지원 안되면 null로 보냄.
	// GET-> 0, POST-> 1, POST_ARGUMENT_BYARRAY-> 2
	public void GetHttpRequest_Data(int http_cmd, string url, WWWForm form, bool file_chk, bool orientation_type) {
		// Starts httpdata_send as a coroutine and returns at once; the outcome appears later in
		// the result flags and ResultJson_Data.
		StartCoroutine(httpdata_send(http_cmd, url, form, file_chk, orientation_type));
	}

	// WWW Return Process.
	// 서버 연결에 문제가 발생하면 재시도 팝업.
	// 서버에서 result가 양수면 성공, 그 외에는 실패로 처리.
	public IEnumerator httpdata_send(int http_cmd, string url, WWWForm form, bool file_chk, bool orientation_type) {
		// A call made while another request is still running ends here without sending or touching
		// the flags.
		if (IsProcessing)
			yield break;
		
		IsProcessing = true;
		// The finally below clears the busy flag even when a step throws.
		try {
		Clear_Http_Result();

		//Http Result 변수
		int Result_chk = 0;

		//서버 재시도 처리 변수.
		http_retry_save_cmd = http_cmd;
		http_retry_save_weburl = url;
		http_retry_save_data = form;
		http_retry_save_file = file_chk;
		http_retry_orientation_type = orientation_type;

		// With file_chk set, the whole file at GlobalVars.Gupload_pic_path is read into memory and
		// added to form as p_file1, so form must not be null in that case.
		if (file_chk) {
			FileStream fs = new FileStream ( GlobalVars.Gupload_pic_path, FileMode.Open, FileAccess.Read, FileShare.Read );
			BinaryReader br = new BinaryReader(fs);
			form.AddBinaryData("p_file1", br.ReadBytes( (int)br.BaseStream.Length ));
			fs.Close ();
		}

		WWW www = null;
		
		// http_cmd 0 sends a GET that ignores form; 1 posts form.data; 2 posts form.data with
		// form.headers.
		if (http_cmd == 0) {
			www = new WWW (url);
		}
		else if (http_cmd == 1) {
			www = new WWW (url, form.data);
		}
		else if (http_cmd == 2) {
			www = new WWW (url, form.data, form.headers);
		}

		// The loading indicator is shown before the wait and hidden again on every branch below.
		GameHttpResult_Scr.instance.Http_Loding_Progress(true, orientation_type);

		yield return www;

		#region "Request Success Logic Processing"
		// Success here means the transfer finished with empty error text; the body is then kept in
		// ResultJson_Data and parsed with SimpleJSON.
		if (www.isDone == true && string.IsNullOrEmpty (www.error) == true) {
			//ResultJson 저장.
			ResultJson_Data = www.text;
			//Json Data 불러와 분석.
			var node = JSON.Parse (ResultJson_Data);
			
			// A reply that does not parse shows an error popup and leaves both result flags false.
			if (node == null) {
				GameHttpResult_Scr.instance.Http_Loding_Progress(false, orientation_type);
				Popup1(true, false, false, false, "서버에서 데이터를 가져 오지 못했습니다.");
			}
			else {
				// Only a result above zero counts as success; 0 or a negative value sets the fail
				// flag, and callers read ResultJson_Data either way.
				Result_chk = node["result"].AsInt;
				
				if (Result_chk > 0) {
					http_result_success_chk = true;
				}
				else {
					http_result_fail_chk = true;
				}
				GameHttpResult_Scr.instance.Http_Loding_Progress(false, orientation_type);
			}
		#endregion

			#region "Request Fail Logic Processing"
		} else {
			GameHttpResult_Scr.instance.Http_Loding_Progress(false, orientation_type);
			// Popup number 80 makes Popup_Accept resend the request from the retry fields saved
			// above.
			GlobalVars.Gpopup_num = 80;
			Popup2(true, false, true, false, "서버 연결 실패", "다시 시도 하시겠습니까?");

		}
		#endregion

		} finally {
		IsProcessing = false;
		}
	}


	// Load_Texture
	// Load_Texture
	// Load_Texture
	// Load_Texture
	// 해당 이미지 주소의 이미지 파일을 불러옴. 한번 불러온 이미지 주소는 Cache로 저장.

	public IEnumerator Load_GetTexture(string url, int index_num, System.Action<Texture2D, int> callback)
	{
		// Cached textures skip the download. Otherwise up to four attempts run: retryTimes becomes
		// 2, 1, 0 and -1 on attempts one to four, and the loop stops once an attempt succeeds or
		// retryTimes drops below 0.
		if (imageCache.ContainsKey(url) == false)
		{
			int retryTimes = 3;
			WWW request;
			do
			{
				retryTimes--;
				// Reuses a WWW another coroutine already started for this URL, so simultaneous
				// loads share one download.
				if (requestCache.ContainsKey(url) == false)
				{
					requestCache[url] = new WWW(url);
				}
				request = requestCache[url];
				yield return request;
				
				// Only the coroutine whose request is still the cached one removes it, so a failed
				// attempt leaves room for a fresh WWW on the next pass.
				if (requestCache.ContainsKey(url) && requestCache[url] == request)
				{
					requestCache.Remove(url);
				}
			} while (string.IsNullOrEmpty(request.error) == false && retryTimes >= 0);
			
			// A texture is stored only on success and only if another coroutine has not stored one
			// first.
			if (string.IsNullOrEmpty(request.error) && imageCache.ContainsKey(url) == false)
			{
				imageCache[url] = request.texture;
			}
		}

		// After a failure TryGetValue leaves tex null, so the callback receives null along with
		// the index it was given, letting the caller match the result to its slot.
		if (callback != null)
		{
			Texture2D tex = null;
			imageCache.TryGetValue(url, out tex);

			callback(tex, index_num);
		}
	}

	// Popup용 Load_Texture 

	public IEnumerator Popup_GetTexture(string url, System.Action<Texture2D> callback)
	{
		// Works like Load_GetTexture but also drives the picture prefab's Contents/Label text, so
		// Popup_Picture_Open must have created temp_picture before this starts.
		temp_picture.transform.Find("Contents").Find("Label").GetComponent<UILabel>().text = string.Empty;
		if (imageCache.ContainsKey(url) == false)
		{
			int retryTimes = 3;
			WWW request;
			do
			{
				retryTimes--;
				if (requestCache.ContainsKey(url) == false)
				{
					requestCache[url] = new WWW(url);
				}
				request = requestCache[url];
				// The label shows a loading message during each wait and is cleared when the wait
				// ends.
				temp_picture.transform.Find("Contents").Find("Label").GetComponent<UILabel>().text = "사진을 불러오는 중입니다...";
				yield return request;
				temp_picture.transform.Find("Contents").Find("Label").GetComponent<UILabel>().text = string.Empty;

				if (requestCache.ContainsKey(url) && requestCache[url] == request)
				{
					requestCache.Remove(url);
				}
			} while (string.IsNullOrEmpty(request.error) == false && retryTimes >= 0);
			
			if (string.IsNullOrEmpty(request.error) && imageCache.ContainsKey(url) == false)
			{
				imageCache[url] = request.texture;
			} else if (string.IsNullOrEmpty(request.error) == false) {
				// Once all attempts have failed the label shows a load-failure message, and the
				// callback below receives null.
				temp_picture.transform.Find("Contents").Find("Label").GetComponent<UILabel>().text = "사진을 불러오지 못했습니다.";
			}
		}
		
		if (callback != null)
		{
			Texture2D tex = null;
			imageCache.TryGetValue(url, out tex);
			
			callback(tex);
		}
	}



	// PopUp_Toast_Script
	// PopUp_Toast_Script
	// PopUp_Toast_Script
	// PopUp_Toast_Script
	public void Toast1 (bool orientation_type, bool backkey_type, bool btn_type, bool sound_chk, string text1) {
		
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			// When sound_chk is true, calls Sound_Off on GameMain_Scr before building the toast.
			GameMain_Scr.instance.Sound_Off();
		}
		
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			// With backkey_type false, pushes 71 so Escape runs Toast_Destroy; with true, pushes
			// 99 so Escape does nothing while this toast is on top.
			System_Backkey_insert(71);
		}
		else {
			System_Backkey_insert(99);
		}

		temp_toast = null;
		// Creates the prefab under PrefabRoot; temp_toast tracks only the most recently opened
		// toast, which is the one Toast_Destroy removes.
		temp_toast = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Toast1") as GameObject);
		if (orientation_type == false) {
			// With orientation_type false, BackGround is unrotated; with true, it is turned -90
			// degrees about Z.
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//기본 버튼
		if (btn_type == false) {
			// With btn_type false, shows btn1; with true, shows btn2 and btn3. Buttons are only
			// switched on here, never off.
			temp_toast.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_toast.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_toast.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_toast.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text1;
	}

	/// <summary>
	/// Same as Toast1, but uses the Popup_Toast2 prefab and fills a title label from text1 and the
	/// content label from text2.
	/// </summary>
	public void Toast2 (bool orientation_type, bool backkey_type, bool btn_type, bool sound_chk, string text1, string text2) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			System_Backkey_insert(71);
		}
		else {
			System_Backkey_insert(99);
		}
		
		temp_toast = null;
		temp_toast = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Toast2") as GameObject);
		if (orientation_type == false) {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//기본 버튼
		if (btn_type == false) {
			temp_toast.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_toast.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_toast.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_toast.transform.Find("Contents").transform.Find("title_label").GetComponent<UILabel>().text = text1;
		temp_toast.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text2;
	}
	
	/// <summary>
	/// With nick_type, shows either content_label or the input and edit_bg pair; content_label text
	/// is set in both cases.
	/// </summary>
	public void Toast3 (bool orientation_type, bool backkey_type, bool nick_type, bool btn_type, bool sound_chk, string text1, string text2) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			System_Backkey_insert(71);
		}
		else {
			System_Backkey_insert(99);
		}
		
		temp_toast = null;
		temp_toast = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Toast3") as GameObject);
		if (orientation_type == false) {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//일반 Label
		if (nick_type == false) {
			temp_toast.transform.Find("Contents").Find("content_label").gameObject.SetActive(true);
		}
		//Label + Input
		else {
			temp_toast.transform.Find("Contents").Find("input").gameObject.SetActive(true);
			temp_toast.transform.Find("Contents").Find("edit_bg").gameObject.SetActive(true);
		}
		
		//기본 버튼
		if (btn_type == false) {
			temp_toast.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_toast.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_toast.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_toast.transform.Find("Contents").transform.Find("title_label").GetComponent<UILabel>().text = text1;
		temp_toast.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text2;
	}

	/// <summary>
	/// Same arguments and layout as Toast2, using the Popup_Toast4 prefab.
	/// </summary>
	public void Toast4 (bool orientation_type, bool backkey_type, bool btn_type, bool sound_chk, string text1, string text2) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			System_Backkey_insert(71);
		}
		else {
			System_Backkey_insert(99);
		}
		
		temp_toast = null;
		temp_toast = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Toast4") as GameObject);
		if (orientation_type == false) {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_toast.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//기본 버튼
		if (btn_type == false) {
			temp_toast.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_toast.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_toast.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_toast.transform.Find("Contents").transform.Find("title_label").GetComponent<UILabel>().text = text1;
		temp_toast.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text2;
	}

	/// <summary>
	/// Pops one back-key code, resets GlobalVars.Gpopup_toast_num and destroys the tracked toast;
	/// does nothing when temp_toast is null.
	/// </summary>
	public void Toast_Destroy() {
		if (temp_toast != null) {
			System_Backkey_delete();
			GlobalVars.Gpopup_toast_num = 0;
			Destroy(temp_toast);
		}
	}


	// PopUp_Popup_Script
	// PopUp_Popup_Script
	// PopUp_Popup_Script
	// PopUp_Popup_Script
	public void Popup1 (bool orientation_type, bool backkey_type, bool btn_type, bool sound_chk, string text1) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			// Popup1 to Popup4 mirror the toasts but push code 70 instead of 71, use the
			// Popup_Game prefabs and store the object in temp_popup, which Popup_Destroy and
			// Popup_Accept act on.
			System_Backkey_insert(70);
		}
		else {
			System_Backkey_insert(99);
		}
		temp_popup = null;
		temp_popup = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Game1") as GameObject);
		if (orientation_type == false) {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//기본 버튼
		if (btn_type == false) {
			temp_popup.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_popup.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_popup.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}

		temp_popup.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text1;
	}
	
	/// <summary>
	/// httpdata_send opens this popup after setting GlobalVars.Gpopup_num to 80, so confirming it
	/// retries the request.
	/// </summary>
	public void Popup2 (bool orientation_type, bool backkey_type, bool btn_type, bool sound_chk, string text1, string text2) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			System_Backkey_insert(70);
		}
		else {
			System_Backkey_insert(99);
		}
		temp_popup = null;
		temp_popup = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Game2") as GameObject);
		if (orientation_type == false) {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//기본 버튼
		if (btn_type == false) {
			temp_popup.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_popup.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_popup.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_popup.transform.Find("Contents").transform.Find("title_label").GetComponent<UILabel>().text = text1;
		temp_popup.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text2;
	}
	
	/// <summary>
	/// Like Toast3, nick_type picks either the plain content label or the input with its edit
	/// background.
	/// </summary>
	public void Popup3 (bool orientation_type, bool backkey_type, bool nick_type, bool btn_type, bool sound_chk, string text1, string text2) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			System_Backkey_insert(70);
		}
		else {
			System_Backkey_insert(99);
		}
		temp_popup = null;
		temp_popup = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Game3") as GameObject);
		if (orientation_type == false) {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//일반 Label
		if (nick_type == false) {
			temp_popup.transform.Find("Contents").Find("content_label").gameObject.SetActive(true);
		}
		//Label + Input
		else {
			temp_popup.transform.Find("Contents").Find("input").gameObject.SetActive(true);
			temp_popup.transform.Find("Contents").Find("edit_bg").gameObject.SetActive(true);
		}

		//기본 버튼
		if (btn_type == false) {
			temp_popup.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_popup.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_popup.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_popup.transform.Find("Contents").transform.Find("title_label").GetComponent<UILabel>().text = text1;
		temp_popup.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text2;
	}
	
	/// <summary>
	/// Same arguments as Popup2, using the Popup_Game4 prefab.
	/// </summary>
	public void Popup4 (bool orientation_type, bool backkey_type, bool btn_type, bool sound_chk, string text1, string text2) {
		//효과음 설정 유무에 따른 재생.
		if(sound_chk) {
			GameMain_Scr.instance.Sound_Off();
		}
		//뒤로가기 코드 생성.
		if (backkey_type == false) {
			System_Backkey_insert(70);
		}
		else {
			System_Backkey_insert(99);
		}
		temp_popup = null;
		temp_popup = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Game4") as GameObject);
		if (orientation_type == false) {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else {
			temp_popup.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
		
		//기본 버튼
		if (btn_type == false) {
			temp_popup.transform.Find("Contents").Find("btn1").gameObject.SetActive(true);
		}
		//터치 버튼
		else {
			temp_popup.transform.Find("Contents").Find("btn2").gameObject.SetActive(true);
			temp_popup.transform.Find("Contents").Find("btn3").gameObject.SetActive(true);
		}
		
		temp_popup.transform.Find("Contents").transform.Find("title_label").GetComponent<UILabel>().text = text1;
		temp_popup.transform.Find("Contents").transform.Find("content_label").GetComponent<UILabel>().text = text2;
	}
	
	// 팝업 확인 버튼: 1 게임 종료, 80 서버 재시도, 그 외 닫기.
	public void Popup_Accept() {
		// The number is read before Popup_Destroy because that call resets GlobalVars.Gpopup_num
		// to 0. Example: with 80 stored, the popup closes and the saved request is sent again
		// through GetHttpRequest_Data.
		int temp_popup_num = GlobalVars.Gpopup_num;
		Popup_Destroy();
		if (temp_popup_num == 1) {
			Application.Quit();
		}
		else if (temp_popup_num == 80) {
			GetHttpRequest_Data(http_retry_save_cmd, http_retry_save_weburl, http_retry_save_data, http_retry_save_file, http_retry_orientation_type);
		}
	}

	public void Popup_Destroy() {
		if (temp_popup != null) {
			// Popup number 1 also hides the banner through GameMain_Scr before the popup is
			// destroyed.
			if(GlobalVars.Gpopup_num == 1) {
				GameMain_Scr.instance.Banner_Hide();
			}
			System_Backkey_delete();
			GlobalVars.Gpopup_num = 0;
			Destroy(temp_popup);
		}
	}


	// PopUp_Loding_Script
	// PopUp_Loding_Script
	// PopUp_Loding_Script
	// PopUp_Loding_Script

	public void Progress_Bar_Open(bool orientation_type) {
		//뒤로가기 코드 생성.
		System_Backkey_insert(99);
		
		// Code 99, pushed just above, keeps Escape inert while the loading overlay is up; the
		// prefab is rotated like the popups.
		temp_loding_obj = null;
		temp_loding_obj = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Loding") as GameObject);
		if (orientation_type == false) {
			temp_loding_obj.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else { 
			temp_loding_obj.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
	}
	
	/// <summary>
	/// Pops a code only when the loading object is tracked, matching the single push in
	/// Progress_Bar_Open.
	/// </summary>
	public void Progress_Bar_Close() {
		if (temp_loding_obj != null) {
			System_Backkey_delete();
			Destroy(temp_loding_obj);
		}
	}


	// Background_Popup_Script
	// Background_Popup_Script
	// Background_Popup_Script
	// Background_Popup_Script

	public void Background_Open(bool orientation_type) {
		//뒤로가기 코드 생성.
		System_Backkey_insert(99);
		
		// The background overlay follows the loading bar's pattern: code 99 pushed on open and one
		// pop on close.
		temp_background_obj = null;
		temp_background_obj = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_BackGround") as GameObject);
		if (orientation_type == false) {
			temp_background_obj.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,0);
		} else { 
			temp_background_obj.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
		}
	}
	
	public void Background_Close() {
		if (temp_background_obj != null) {
			System_Backkey_delete();
			Destroy(temp_background_obj);
		}
	}


	// PopUp_Camera&Library_Script
	// PopUp_Camera&Library_Script
	// PopUp_Camera&Library_Script
	// PopUp_Camera&Library_Script


	public void Popup_Pic_Choice_Open() {
		// Pushes 72 so Escape routes to Popup_Pic_Choice_Scr; this overlay takes no orientation
		// argument and is always turned -90 degrees.
		System_Backkey_insert(72);
		
		temp_pic_choice = null;
		temp_pic_choice = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Popup_Pic_Choice") as GameObject);

		temp_pic_choice.transform.Find("BackGround").rotation = Quaternion.Euler(0,0,-90);
	}
	
	/// <summary>
	/// Pops one code and destroys the tracked choice prefab; once destruction completes the
	/// reference compares equal to null, so System_Backkey skips code 72.
	/// </summary>
	public void Popup_Pic_Choice_Close() {
		if (temp_pic_choice != null) {
			System_Backkey_delete();
			Destroy(temp_pic_choice);
		}
	}

	public void Popup_Picture_Open() {
		// Pushes 73 so Escape calls Popup_Picture_Close. The new prefab becomes temp_picture,
		// where Popup_GetTexture writes its status text; no rotation is applied.
		System_Backkey_insert(73);
		
		temp_picture = null;
		temp_picture = NGUITools.AddChild(PrefabRoot, Resources.Load("Prefab/Picture_Load") as GameObject);
	}
	
	/// <summary>
	/// Pops the code pushed by Popup_Picture_Open and destroys the picture prefab when it is
	/// tracked.
	/// </summary>
	public void Popup_Picture_Close() {
		if (temp_picture != null) {
			System_Backkey_delete();
			Destroy(temp_picture);
		}
	}
}
