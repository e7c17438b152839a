// Stand-in for the community DisplayMetricsAndroid script (Android DisplayMetrics via JNI): reports one plain phone screen, 1080x1920 pixels at 420 dpi (about 5.2 inches).
public static class DisplayMetricsAndroid
{
	public static int WidthPixels { get { return 1080; } }
	public static int HeightPixels { get { return 1920; } }
	public static float XDPI { get { return 420f; } }
	public static float YDPI { get { return 420f; } }
}
