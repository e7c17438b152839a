/*
 * Routes a chapter choice to ChapterSelect: Academy or FreeDrive opens when its unlock flag equals
 * 1. Otherwise the locked popup shows and chapterUnlockPopupOption records which chapter it was
 * for (1 Academy, 2 FreeDrive).
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterUnlock : MonoBehaviour
{
	public Button myButton;
	public static ChapterUnlock instance;
	
	void Awake ()
	{
		// Only the first instance is stored; later ones leave it unchanged and are not destroyed.
		if (instance == null) {
			instance = this;
		}
	}

	/// <summary>
	/// Names other than Academy and FreeDrive do nothing.
	/// </summary>
	public void OpenChapter (string name)
	{
		
		if (name == "Academy") {
			if (RALVENIXGameConstants.IsAcademyModeUnlocked == 1) {
				ChapterSelect._inst.OpenChapter ("Academy");
			} else {
				ChapterSelect._inst.ShowChapterLockedPopup (name);
				ChapterSelect.chapterUnlockPopupOption = 1;
			}
		} else if (name == "FreeDrive") {
			if (RALVENIXGameConstants.IsFreeDriveModeUnlocked == 1) {

				//Analytics Event Log
				GAHelper.LogEvent ("select_content", "content_type", "unlocked");
				GAHelper.LogEvent ("select_content", "content_type", "fd");
				
				ChapterSelect._inst.OpenChapter ("FreeDrive");
			} else {
				//Analytics Event Log
				GAHelper.LogEvent ("select_content", "content_type", "locked");
				GAHelper.LogEvent ("select_content", "content_type", "fd");
			
				ChapterSelect._inst.ShowChapterLockedPopup (name);
				ChapterSelect.chapterUnlockPopupOption = 2;
			}
		}
	}
}
