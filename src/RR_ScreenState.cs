/*
 * Classifies the screen and caches the result in static fields. GetScreenSize picks the nearest of
 * three aspect ratios, and GetDeviceType tells phone from tablet by diagonal inches. None means
 * not yet computed, so each value is worked out on the first call and reused after that.
 */
using UnityEngine;

public class RR_ScreenState
{
	public enum EScreenSize {
		None,
		_16to9,
		_3to2,
		_4to3
	};
	
	public enum EDeviceType {
		None,
		Phone,
		Tablet,
	};
	
	private static EScreenSize s_screenSize = EScreenSize.None;
	private static EDeviceType s_deviceType = EDeviceType.None;
	private static float s_maxPhoneSize = 5.5f;
	
	public static EScreenSize GetScreenSize () {
		if( s_screenSize == EScreenSize.None ) {
			float width = Screen.width;
			float height = Screen.height;
			// Swapping keeps the ratio at 1 or more in either orientation.
			if( width < height ) {
				float tmp = height;
				height = width;
				width = tmp;
			}
			float fRate = width / height;
			float f16to9 = Mathf.Abs( fRate - 16.0f/9.0f ) ;
			float f3to2 = Mathf.Abs( fRate - 3/2.0f ) ;
			float f4to3 = Mathf.Abs( fRate - 4/3.0f ) ;
			int iMinRateAt = 1;
			float fMinRate = f16to9;
			// Strict > means a tie goes to the ratio checked earlier.
			if( fMinRate > f3to2 ) { iMinRateAt = 2; fMinRate = f3to2; }
			if( fMinRate > f4to3 ) { iMinRateAt = 3; }
			if( iMinRateAt == 1 ) {
				s_screenSize = EScreenSize._16to9;
			}else if( iMinRateAt == 2 ) {
				s_screenSize = EScreenSize._3to2;
			}else if( iMinRateAt == 3 ) {
				s_screenSize = EScreenSize._4to3;
			}
			// 16:10 (for example 1280x800, ratio 1.6) is 0.1 from 3:2 and 0.178 from 16:9, so it
			// would pick 3:2; this line forces it to 16:9.
			if( Mathf.Abs( fRate - 1.6f ) < 0.0001f ) {
				s_screenSize = EScreenSize._16to9;
			}
		}
		return s_screenSize;
	}
	
	public static EDeviceType GetDeviceType () {
		if( s_deviceType == EDeviceType.None ) {
			// Pixel diagonal over dpi gives inches. For example, 1920x1080 at 400 dpi is about
			// 2203/400 = 5.51, which is above 5.5, so the result is Tablet. A dpi of 0 gives
			// infinity, which also yields Tablet.
			float getSize = Mathf.Sqrt( Screen.height*Screen.height + Screen.width*Screen.width ) / Screen.dpi ;
			if( getSize > s_maxPhoneSize ) {
				s_deviceType = EDeviceType.Tablet;
			}else{
				s_deviceType = EDeviceType.Phone;
			}
		}
		return s_deviceType;
	}
}
