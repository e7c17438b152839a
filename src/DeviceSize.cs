using UnityEngine;

public class DeviceSize : MonoBehaviour
{
		public enum ScreenAspect
		{
				ASPECT_3_2 = 0,
				ASPECT_4_3,
				ASPECT_5_3,
				ASPECT_16_9,
				ASPECT_16_10,
				ASPECT_80_47,
				ASPECT_128_69,
				ASPECT_128_75,
				ASPECT_427_240,
		};
	
		private static float screenWidth;
		private static float screenHeight;
		public static double devSize;
		public static ScreenAspect m_curAspectRatio;



		private static float bestDiff;

		/// <summary>
		/// The expression reduces to |W/H - aspect| &lt;= 0.02. For 16:9 (1.778), any aspect from
		/// 1.758 to 1.798 matches, unless an earlier ratio matched more closely.
		/// </summary>
		static bool isAspectRatio (int W, int H)
		{

				float diff = Mathf.Abs ((W - Camera.main.aspect * H) / H);
				if (diff <= bestDiff) {
						bestDiff = diff;
						return true;
				}
				else
						return false;
		}
		
	
		/// <summary>
		/// Every check runs and the closest match wins, so a 16:9 screen ends as ASPECT_16_9 and
		/// not as the near ASPECT_427_240 (1.779). With no match the value stays ASPECT_3_2.
		/// </summary>
		void detectAspectRatio ()
		{
		
				bestDiff = 0.02f;
				if (isAspectRatio (3, 2)) {
						m_curAspectRatio = ScreenAspect.ASPECT_3_2;
				}
				if (isAspectRatio (4, 3)) {
						m_curAspectRatio = ScreenAspect.ASPECT_4_3;
				}
				if (isAspectRatio (5, 3)) {
						m_curAspectRatio = ScreenAspect.ASPECT_5_3;
				}
				if (isAspectRatio (16, 9)) {
						m_curAspectRatio = ScreenAspect.ASPECT_16_9;
				}
				if (isAspectRatio (16, 10)) {
						m_curAspectRatio = ScreenAspect.ASPECT_16_10;
				}
				if (isAspectRatio (80, 47)) {
						m_curAspectRatio = ScreenAspect.ASPECT_80_47;
				}
				if (isAspectRatio (128, 69)) {
						m_curAspectRatio = ScreenAspect.ASPECT_128_69;
				}
				if (isAspectRatio (128, 75)) {
						m_curAspectRatio = ScreenAspect.ASPECT_128_75;
				}
				if (isAspectRatio (427, 240)) {
						m_curAspectRatio = ScreenAspect.ASPECT_427_240;
				}
		}
	

		/// <summary>
		/// Each side is divided by its DPI and the diagonal is compared with 6.5; exactly 6.5
		/// counts as a phone. 1080x1920 at 420 DPI gives about 5.2.
		/// </summary>
		public static bool isPhone ()
		{
				screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
				screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
				devSize = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));
				if (devSize > 6.5)
						return false;	
				else
						return true;
		}
	
	
		void Awake ()
		{
				DontDestroyOnLoad (gameObject);
				// Needs Camera.main to exist during Awake.
				detectAspectRatio ();

		}

		// Use this for initialization
		void Start ()
		{
				Debug.Log ("Aspect Ratio: " + m_curAspectRatio);
		}
}
