/*
 * Captures a 256 by 256 image from a dedicated camera and shares it with a message. SnapScreehshot
 * must run first: it waits for the end of the frame, renders the camera into a temporary render
 * texture, copies that into ssTexture, then hides the camera again. ShareScreenShot then writes
 * ssTexture as a PNG in the temporary cache folder and passes that path to the share dialog.
 */
using UnityEngine;
using System.Collections;

public class SocialScreenShot : SingletonBehaviour<SocialScreenShot>{
	public Camera screenShotCamera;
	[HideInInspector] public Texture2D ssTexture;
	private Vector2 ssRange = new Vector2(256,256);

	void Awake(){

			// The texture lives as long as the component and is destroyed in OnDestroy; the camera
			// stays inactive except during a capture.
			ssTexture = new Texture2D ((int)ssRange.x, (int)ssRange.y, TextureFormat.RGB24, false);

			screenShotCamera.gameObject.SetActive(false);
	}

	void OnDestroy(){
		Destroy(ssTexture);
	}

	public void SnapScreehshot(){
		StartCoroutine (PostScreenshot ());

	}

	IEnumerator PostScreenshot(){
		
		//レンダリング完了を待つ.
		yield return new WaitForEndOfFrame();

		screenShotCamera.gameObject.SetActive(true);
		
		RenderTexture tempRT = new RenderTexture((int)ssRange.x,(int)ssRange.y,24);
		screenShotCamera.targetTexture = tempRT;
		screenShotCamera.Render();
		// ReadPixels copies from the active render texture, so tempRT is made active for the copy
		// and then reset to null.
		RenderTexture.active=tempRT;
		ssTexture.ReadPixels(new Rect(0.0f,0.0f,(int)ssRange.x,(int)ssRange.y),0,0);
		ssTexture.Apply();
		RenderTexture.active=null;
		screenShotCamera.targetTexture=null;
		Destroy(tempRT);
				
		screenShotCamera.gameObject.SetActive(false);
	}
	
	private Color ColorBlending(Color baseColor, Color blendColor){

		Color resultColor = baseColor;
		resultColor.r = Mathf.Lerp (baseColor.r, blendColor.r, blendColor.a);
		resultColor.g = Mathf.Lerp (baseColor.g, blendColor.g, blendColor.a);
		resultColor.b = Mathf.Lerp (baseColor.b, blendColor.b, blendColor.a);
		
		return resultColor;
	}

	public void ShareScreenShot ()
	{
		string message = Button_Share.shareMessage + "[iOS] ios.app.example\n[Android] android.app.example\n[公式] www.app.example";

		//SNSを設定して写真を投稿.
		string tempScreenShotPath = SocialScreenShot.Instance.GetScreenShotPath();

		// 共有ダイアログを表示する.
		SharingManager.ShowShareDialog(message, tempScreenShotPath);
	}

	private string GetScreenShotPath(){

		// 画像を保存する.
		string imagePath = Application.temporaryCachePath + "/ScreenShot.png";
		
		//バイト
		byte[] tempBytes =  SocialScreenShot.Instance.ssTexture.EncodeToPNG();
		// Every share overwrites the same file.
		System.IO.File.WriteAllBytes(imagePath, tempBytes);
		return imagePath;
	}
}
