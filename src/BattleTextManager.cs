/*
 * Shows battle messages typewriter-style. SetBattleWindowMessageText stores the text and resets
 * the timing through SetNextLine. Update then shows a leading part of the text that grows with
 * elapsed time. A left click before the text is complete shows all of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleTextManager : SingletonBehaviour<BattleTextManager>
{
	[SerializeField] private Text battleWindowMessageText;
	[SerializeField] float intervalForCharacterDisplay = 0.02f;

	public string[] scenarios;

	private string currentText = string.Empty;
	private float timeElapsed = 1.0f;

	private int lastUpdateCharacter = -1;

	private float timeUntilDisplay = 0;
	private int currentLine = 0;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		SetNextLine();
	}

	// Update is called once per frame
	void Update()
	{
		if (!IsCompleteDisplayText)
		{
			if (Input.GetMouseButtonDown(0))
			{
				timeUntilDisplay = 0;
			}
		}

		// Example: 10 characters at 0.02 s each gives timeUntilDisplay = 0.2 s; after 0.1 s that
		// is 0.5 × 10 = 5 characters. When timeUntilDisplay is 0 (empty text or a click), the
		// whole text shows.
		int displayCharacterCount = (int)(Mathf.Clamp01(timeUntilDisplay > 0 ? (Time.time - timeElapsed) / timeUntilDisplay : 1f) * currentText.Length);

		// Text is rewritten only when the count changes; -1 from SetNextLine forces the first
		// write.
		if (displayCharacterCount != lastUpdateCharacter)
		{
			battleWindowMessageText.text = currentText.Substring(0, displayCharacterCount);
			lastUpdateCharacter = displayCharacterCount;
		}
	}

	public void SetBattleWindowMessageText(string srcString, bool isClearOldText = false)
	{
		// The enemy-name placeholder is filled with the boss name once all three endings have been
		// shown.
		if (UserData.isEndingShowed[0] && UserData.isEndingShowed[1] && UserData.isEndingShowed[2]) {
			srcString = CommonUtil.ParseEnemyName (srcString, isBoss: true);
		} else {
			srcString = CommonUtil.ParseEnemyName (srcString, isBoss: false);
		}

		// Because this is set to true, the window text is always replaced, and Update then
		// rewrites it from zero characters.
		isClearOldText = true;

		if (isClearOldText)
		{
			battleWindowMessageText.text = srcString;
		}
		else
		{
			battleWindowMessageText.text = (battleWindowMessageText.text) + "\n" + srcString;
		}
		currentText = srcString;
		this.SetNextLine();
	}

	/// <summary>
	/// True once the full reveal time since SetNextLine has passed.
	/// </summary>
	public bool IsCompleteDisplayText
	{
		get { return Time.time > timeElapsed + timeUntilDisplay; }
	}

	void SetNextLine()
	{
		timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
		timeElapsed = Time.time;
		lastUpdateCharacter = -1;
	}
}
