/*
 * Static helpers reading the screen size: one scales the width-to-height ratio by 4/3, the other
 * matches it to three labels.
 */
using UnityEngine;

public class ResolutionControll {
    public static float  ScreenRatioCalculator()
    {
        float screenRatio = (float)Screen.width / Screen.height;
        return screenRatio * (4f / 3.0f);
    }

    public static string getDeviceType()
    {
        float screenRatio = (float)Screen.width / Screen.height;
        if (Mathf.Abs(screenRatio - 2.0f / 3.0f) <= 0.0005)
        {
           
            return "iphone4";
        }
        else  if (Mathf.Abs(screenRatio - 9.0f / 16.0f) <= 0.0005)
        {
            return "iphone5";
        }
        else if (Mathf.Abs(screenRatio - 3.0f / 4.0f) <= 0.0005)
        {
            return "ipad";
            
        }
        // error 
        return "iphone5";
    }
}
