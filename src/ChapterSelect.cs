using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// The chapter screen: License, Academy and FreeDrive tiles (ChapterUnlock checks the locks), the
/// locked-chapter popup with its coin unlock, the unlocked popup and the permission popup.
/// </summary>
public class ChapterSelect : MonoBehaviour
{
	public static ChapterSelect _inst;
	/// <summary>The chapter the locked popup offers: 1 Academy, 2 FreeDrive.</summary>
	public static int chapterUnlockPopupOption;

	public GameObject chapterLockedPopup, chapterUnlockedPopup, permissionPopup;
	public Text chapterLockedText;

	void Awake()
	{
		_inst = this;
	}

	/// <summary>"License", "Academy" or "FreeDrive": the same as the interim screen's chapter buttons.</summary>
	public void OpenChapter(string mode)
	{
		InterimScreen.OpenChapter(mode);
	}

	public void ShowChapterLockedPopup(string chapter)
	{
		int price = chapter == "Academy" ? RALVENIXGameConstants.UnlockAcademy_Coins : RALVENIXGameConstants.UnlockFreeDrive_Coins;
		chapterLockedText.text = "Unlock " + chapter + " for " + price + " coins.";
		chapterLockedPopup.SetActive(true);
	}

	/// <summary>The locked popup's unlock button: pays the chapter's coins, or opens the store when they are short.</summary>
	public void UnlockChapter()
	{
		bool academy = chapterUnlockPopupOption == 1;
		int price = academy ? RALVENIXGameConstants.UnlockAcademy_Coins : RALVENIXGameConstants.UnlockFreeDrive_Coins;
		chapterLockedPopup.SetActive(false);
		if (ScoreManager.GetCoinBalance() < price)
		{
			RALVENIXGameConstants.gameState = GameStates.STORE;
			Store.storePanelActiveNum = 0;
			SceneManager.LoadScene("Store", LoadSceneMode.Additive);
			return;
		}
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - price);
		if (academy)
			RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
		else
			RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
		chapterUnlockedPopup.SetActive(true);
	}

	/// <summary>The unlocked popup's play button.</summary>
	public void OpenUnlockedChapter()
	{
		chapterUnlockedPopup.SetActive(false);
		OpenChapter(chapterUnlockPopupOption == 1 ? "Academy" : "FreeDrive");
	}

	/// <summary>Answers the permission popup (back key too); there is no runtime permission to ask for here.</summary>
	public void RequestPermission()
	{
		permissionPopup.SetActive(false);
	}
}
