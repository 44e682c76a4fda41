/*
 * Animates a tutorial pointer arrow for the current tutorial step and does nothing outside the
 * tutorial. At minor step 1 it circles defaultPosition[0] every frame. At steps 2 to 4, Start
 * places and rotates it once and starts a ping-pong pulse toward finalScale. Index 0 of each
 * three-element array serves step 1, index 1 serves step 2, and index 2 serves steps 3 and 4.
 */
using UnityEngine;


public class TutorialArrowController : MonoBehaviour {


	private float theta = 0;

	[SerializeField]
	private float[] speedRate = new float[3];

	[SerializeField]
	private float radius = 2f;

	[SerializeField]
	private Vector3[] defaultPosition = new Vector3[3];

	[SerializeField]
	private float[] defaultRotation = new float[3];

	[SerializeField]
	private float finalScale = 0.8f;


	void Start () {

		Move ();

	}


	void Update(){

		if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL) {
			if(UserData.NowStoryMinorID == 1){
				// speedRate[0] counts turns per second, since theta grows by 2π·rate·dt. A rate of
				// 0.5 makes one turn every 2 s. Sine for x and cosine for y start the arrow at the
				// top and move it clockwise.
				theta += Time.deltaTime * 2 * Mathf.PI * speedRate[0];
				float x = defaultPosition[0].x + (radius * Mathf.Sin (theta));
				float y = defaultPosition[0].y + (radius * Mathf.Cos (theta));
				// Sets the world position with z 0, while steps 2 to 4 set localPosition instead.
				gameObject.transform.position = new Vector3 (x, y, 0);
			}

			if(UserData.NowStoryMinorID == 2){

			}
			if(UserData.NowStoryMinorID == 3){

			}

	
		}
	}


	private void Move(){
		if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL) {
			if(UserData.NowStoryMinorID == 1){
				gameObject.transform.rotation = Quaternion.Euler(0,0,defaultRotation[0]);
			}
			if(UserData.NowStoryMinorID == 2){
				gameObject.transform.rotation = Quaternion.Euler(0,0,defaultRotation[1]);
				gameObject.transform.localPosition = defaultPosition[1];
				// Here speedRate[1] is the length in seconds of each half of the pulse, not a
				// rate.
				iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (finalScale, finalScale), "easeType", iTween.EaseType.easeInOutQuad, "time", speedRate[1], "loopType", iTween.LoopType.pingPong,"islocal",true));
			}
			if(UserData.NowStoryMinorID == 3 || UserData.NowStoryMinorID == 4){
				gameObject.transform.rotation = Quaternion.Euler(0,0,defaultRotation[2]);
				gameObject.transform.localPosition = defaultPosition[2];
				iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (finalScale, finalScale), "easeType", iTween.EaseType.easeInOutQuad, "time", speedRate[2], "loopType", iTween.LoopType.pingPong,"islocal",true));
			}
		}
	}
}
