/*
 * Static screen queries: the width, an HD test for screens wider than 960 pixels, and an aspect
 * ratio rounded to two decimals and mapped to a small integer code.
 */
using UnityEngine;

public class ScreenSize: MonoBehaviour {

    public static int CalculateScreenSize()
    {
        int size = Screen.width;
        bool isAndroid = true;

        if (!isAndroid)
        {
            size = Screen.width * 2;
        }

        return size;
    }

    public static bool isHD()
    {
        if (Screen.width > 960)
        {
            return true;
        }
        return false;
    }

    public static int CalculateAspectRatio()
    {
        int width = Screen.width;
        int height = Screen.height;
        int aspectRatio = 0;

        // Rounds width over height to two decimals. For 1024x768, 1.3333 times 100 is 133.33,
        // which rounds to 133 and divides back to 1.33, giving code 13; 1920x1080 gives 1.78 and
        // code 17.
        float newValue = Mathf.Round((((float)width / height) * 100))/100;

        if (newValue == 1.33f)  //Ipad 4:3 
        {
            aspectRatio = 13;
        }

        if (newValue == 1.50f) //Ipad and GalaxyTabs
        {
            aspectRatio = 15;
        }

        if (newValue == 1.67f)  //5:3 
        {
            aspectRatio = 16;
        }

        if (newValue == 1.6f)
        {
            aspectRatio = 16;
        }

        if (newValue == 1.66f)
        {
            aspectRatio = 16;
        }

        if (newValue == 1.77f) //16:9
        {
            aspectRatio = 17;
        }
        if (newValue == 1.78f) //16:9
        {
            aspectRatio = 17;
        }

        // A ratio that matches none of the listed values returns 0.
        return aspectRatio;
    }
}
