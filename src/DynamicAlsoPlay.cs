/*
 * Keeps local copies of up to six promotional images, with their click URLs, from a JSON feed. One
 * persistent instance starts FetchPromoData_alsoplay from Start when the device has a connection.
 * The coroutine walks slots one to six in order. For each slot whose image URL has changed, it
 * downloads the image, writes it as PNG under persistentDataPath and records the image and click
 * URLs in PlayerPrefs. The per-slot files and PlayerPrefs entries are what the coroutine leaves
 * behind.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class DynamicAlsoPlay : MonoBehaviour
{
		/// <summary>
		/// Set by the first Awake; any later copy destroys its own GameObject, so one downloader
		/// survives scene loads.
		/// </summary>
		public static DynamicAlsoPlay alsoPlay;
		/// <summary>
		/// One download handle per slot, reassigned on each run; each is read only after its yield
		/// has completed.
		/// </summary>
		WWW imgLink01;
		WWW imgLink02;
		WWW imgLink03;
		WWW imgLink04;
		WWW imgLink05;
		WWW imgLink06;

		/// <summary>
		/// Staging map from slot index (slot number minus one) to PNG bytes; it is cleared before
		/// every add, so it holds at most the most recent image.
		/// </summary>
		Dictionary<int,byte[]> savedAlsoPlays = new Dictionary<int,byte[]>();
	
		void Awake ()
		{
				if (alsoPlay == null) {
						DontDestroyOnLoad (gameObject);
						alsoPlay = this;
				} else if (alsoPlay != this) {
						Destroy (gameObject);
				}
		}

		void Start ()
		{
				// With no network the coroutine is never started, so existing files and
				// PlayerPrefs entries stay as they were.
				if (Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (FetchPromoData_alsoplay ());
				}
		}

		public IEnumerator FetchPromoData_alsoplay ()
		{
				// This is the same dynamicDataLink that LoadDynamicData downloads; this class
				// reads only result.more_games from it.
				WWW www = new WWW (RALVENIXGameConstants.dynamicDataLink);
				yield return www;
		
				if (www.error == null) {
					 	Hashtable ht_msg = new Hashtable ();

					    // If the decoded value is not a Hashtable, ht_msg becomes null and the
					    // ternary checks below skip every slot.
					    ht_msg = MiniJSON.jsonDecode (www.text) as Hashtable;
						Hashtable ht_result = ht_msg != null ? ht_msg ["result"] as Hashtable : null;
						Hashtable ht_more_games = ht_result != null ? ht_result ["more_games"] as Hashtable : null;
						if (ht_more_games != null) {
								Hashtable ht_one = ht_more_games ["one"] as Hashtable;
								// A slot is downloaded only when its image_url differs from the
								// URL saved under also_play_image_url_1, so an unchanged feed
								// costs no image traffic. Slots are fetched one after another
								// because each yield waits for its download.
								if (ht_one != null && PlayerPrefs.GetString ("also_play_image_url_1") != ht_one ["image_url"].ToString ()) {
										imgLink01 = new WWW (ht_one ["image_url"].ToString ());
										yield return imgLink01;

										// A failed download or missing texture skips the save and
										// leaves the previously stored URL, so the next run sees a
										// difference again and retries the slot.
										if (imgLink01.error == null && imgLink01.texture != null) {
												Debug.Log ("1 Also Pay Image URL: " + ht_one ["image_url"].ToString ());
												Debug.Log ("1 Also Pay Click URL : " + ht_one ["click_url"].ToString ());
												savedAlsoPlays.Clear ();
												// The texture is re-encoded to PNG whatever format
												// it arrived in; dictionary key 0 belongs to slot 1.
												savedAlsoPlays.Add (0, imgLink01.texture.EncodeToPNG ());
												// Slot N is written to alsoPlayImg_N.alsoplay,
												// replacing any earlier file for that slot.
												File.WriteAllBytes (Application.persistentDataPath + "/alsoPlayImg_1.alsoplay", savedAlsoPlays [0]);
												// The URLs are stored after the file write, so if
												// writing throws, the old URL stays and the slot is
												// fetched again next run.
												PlayerPrefs.SetString ("also_play_image_url_1", ht_one ["image_url"].ToString ());
												PlayerPrefs.SetString ("also_play_click_url_1", ht_one ["click_url"].ToString ());
										}
								}
						
								Hashtable ht_two = ht_more_games ["two"] as Hashtable;
								// Slot 2 repeats slot 1's steps with key suffix _2, dictionary key
								// 1 and file alsoPlayImg_2.alsoplay.
								if (ht_two != null && PlayerPrefs.GetString ("also_play_image_url_2") != ht_two ["image_url"].ToString ()) {
										imgLink02 = new WWW (ht_two ["image_url"].ToString ());
										yield return imgLink02;
					
										if (imgLink02.error == null && imgLink02.texture != null) {
												Debug.Log ("2 Also Pay Image URL: " + ht_two ["image_url"].ToString ());
												Debug.Log ("2 Also Pay Click URL : " + ht_two ["click_url"].ToString ());
												savedAlsoPlays.Clear ();
												savedAlsoPlays.Add (1, imgLink02.texture.EncodeToPNG ());
												File.WriteAllBytes (Application.persistentDataPath + "/alsoPlayImg_2.alsoplay", savedAlsoPlays [1]);
												PlayerPrefs.SetString ("also_play_image_url_2", ht_two ["image_url"].ToString ());
												PlayerPrefs.SetString ("also_play_click_url_2", ht_two ["click_url"].ToString ());
										}
								}
					
								Hashtable ht_three = ht_more_games ["three"] as Hashtable;
								if (ht_three != null && PlayerPrefs.GetString ("also_play_image_url_3") != ht_three ["image_url"].ToString ()) {
										imgLink03 = new WWW (ht_three ["image_url"].ToString ());
										yield return imgLink03;
					
										if (imgLink03.error == null && imgLink03.texture != null) {
												Debug.Log ("3 Also Pay Image URL: " + ht_three ["image_url"].ToString ());
												Debug.Log ("3 Also Pay Click URL : " + ht_three ["click_url"].ToString ());
												savedAlsoPlays.Clear ();
												savedAlsoPlays.Add (2, imgLink03.texture.EncodeToPNG ());
												File.WriteAllBytes (Application.persistentDataPath + "/alsoPlayImg_3.alsoplay", savedAlsoPlays [2]);
												PlayerPrefs.SetString ("also_play_image_url_3", ht_three ["image_url"].ToString ());
												PlayerPrefs.SetString ("also_play_click_url_3", ht_three ["click_url"].ToString ());
										}
								}
					
								Hashtable ht_four = ht_more_games ["four"] as Hashtable;
								if (ht_four != null && PlayerPrefs.GetString ("also_play_image_url_4") != ht_four ["image_url"].ToString ()) {
										imgLink04 = new WWW (ht_four ["image_url"].ToString ());
										yield return imgLink04;
					
										if (imgLink04.error == null && imgLink04.texture != null) {
												Debug.Log ("4 Also Pay Image URL: " + ht_four ["image_url"].ToString ());
												Debug.Log ("4 Also Pay Click URL : " + ht_four ["click_url"].ToString ());
												savedAlsoPlays.Clear ();
												savedAlsoPlays.Add (3, imgLink04.texture.EncodeToPNG ());
												File.WriteAllBytes (Application.persistentDataPath + "/alsoPlayImg_4.alsoplay", savedAlsoPlays [3]);
												PlayerPrefs.SetString ("also_play_image_url_4", ht_four ["image_url"].ToString ());
												PlayerPrefs.SetString ("also_play_click_url_4", ht_four ["click_url"].ToString ());
										}
								}
					
								Hashtable ht_five = ht_more_games ["five"] as Hashtable;
								if (ht_five != null && PlayerPrefs.GetString ("also_play_image_url_5") != ht_five ["image_url"].ToString ()) {
										imgLink05 = new WWW (ht_five ["image_url"].ToString ());
										yield return imgLink05;
					
										if (imgLink05.error == null && imgLink05.texture != null) {
												Debug.Log ("5 Also Pay Image URL: " + ht_five ["image_url"].ToString ());
												Debug.Log ("5 Also Pay Click URL : " + ht_five ["click_url"].ToString ());
												savedAlsoPlays.Clear ();
												savedAlsoPlays.Add (4, imgLink05.texture.EncodeToPNG ());
												File.WriteAllBytes (Application.persistentDataPath + "/alsoPlayImg_5.alsoplay", savedAlsoPlays [4]);
												PlayerPrefs.SetString ("also_play_image_url_5", ht_five ["image_url"].ToString ());
												PlayerPrefs.SetString ("also_play_click_url_5", ht_five ["click_url"].ToString ());
										}
								}
					
								Hashtable ht_six = ht_more_games ["six"] as Hashtable;
								// Slot 6 is the last; entries in more_games beyond "six" are
								// ignored.
								if (ht_six != null && PlayerPrefs.GetString ("also_play_image_url_6") != ht_six ["image_url"].ToString ()) {
										imgLink06 = new WWW (ht_six ["image_url"].ToString ());
										yield return imgLink06;
					
										if (imgLink06.error == null && imgLink06.texture != null) {
												Debug.Log ("6 Also Pay Image URL: " + ht_six ["image_url"].ToString ());
												Debug.Log ("6 Also Pay Click URL : " + ht_six ["click_url"].ToString ());
												savedAlsoPlays.Clear ();
												savedAlsoPlays.Add (5, imgLink06.texture.EncodeToPNG ());
												File.WriteAllBytes (Application.persistentDataPath + "/alsoPlayImg_6.alsoplay", savedAlsoPlays [5]);
												PlayerPrefs.SetString ("also_play_image_url_6", ht_six ["image_url"].ToString ());
												PlayerPrefs.SetString ("also_play_click_url_6", ht_six ["click_url"].ToString ());
										}
								}
						}
				} else {
						// A failed feed request only logs, and no slot is touched.
						Debug.Log ("Error! Error!");
				}
		}

}
