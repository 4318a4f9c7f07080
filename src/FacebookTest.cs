/*
 * Posts a screenshot of the game to the player's Facebook photos. Start runs FB.Init again when
 * the PlayerPrefs key FB holds 1, which LoginCallback writes after a successful login. The first
 * click initializes the SDK, and OnInitComplete then asks for a login unless the player is already
 * authenticated. Once both are done, a click captures the screen at the end of the frame and
 * uploads it as a PNG. If the player is not logged in yet, the click logs in first and the capture
 * happens afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookTest : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares the login state and it lasts across scene loads.
    /// </summary>
    private static bool IsAuntificated = false; //авторизировавлись

    private bool isInit; //созали сессию инициализации
    private bool takeScreenShotAfterLogIn; //сразу отправить скриншот после авторизации

    private string lastResponse = string.Empty; // На будущее для отображения

    private void Start()
    {
        int v = PlayerPrefs.GetInt("FB", 0);
        if (v == 1)
        {
            CallFBInit();
        }
    }


    void OnClick()
    {
        if (!isInit)
        {
            CallFBInit(); // Опредиляем сессию
        }
        else
        {
            if (IsAuntificated)
            {
                StartCoroutine("TakeScreenshot");
            }
            else // Если не авторизирован авторизироваться
            {
                // LoginCallback reads this flag to post the screenshot after a successful login.
                // An error or a cancel leaves the flag set, so a later successful login still
                // posts.
                FB.Login("email,publish_actions", LoginCallback);
                
                takeScreenShotAfterLogIn = true;
            }
        }
    }


    private void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
        
    }

    private void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        isInit = true;

        if (!IsAuntificated)
        {
            FB.Login("publish_actions", LoginCallback);
        }

    }


    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }


    private void LoginCallback(FBResult result)
    {
        if (result.Error != null)
        {
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (!FB.IsLoggedIn)
        {
            lastResponse = "Login cancelled by Player";
        }
        else
        {
            IsAuntificated = true;
            if (takeScreenShotAfterLogIn)
                StartCoroutine("TakeScreenshot");
            takeScreenShotAfterLogIn = false;
            lastResponse = "Login was successful!";
            Debug.Log("Login was successful!");
            PlayerPrefs.SetInt("FB", 1);
        }
    }

    private IEnumerator TakeScreenshot()
    {
        // Waiting until the end of the frame lets ReadPixels copy the fully rendered screen.
        yield return new WaitForEndOfFrame();
        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture is freed before the upload.
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");

        FB.API("me/photos", HttpMethod.POST, ScreenshotCallback, wwwForm);
    }

    private void ScreenshotCallback(FBResult result)
    {
    }
}
