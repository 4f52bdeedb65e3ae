/*
 * Each shop item keeps its unlocked flag in PlayerPrefs, keyed by its GameObject name. Start reads
 * that flag and, while the item is locked, lays a generated button with the shop's locked sprite
 * over it. Pressing that button builds a YES/NO dialog in code and slides it down from above the
 * screen. NO or a click outside the dialog closes it, and YES closes it and raises the static
 * OnClicked event with this item. UnlockContent saves the unlock and hides the overlay, and it
 * relies on Start having set myName first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopMinion:MonoBehaviour
{
	/// <summary>
	/// The inspector value only seeds the stored flag on first run; after that PlayerPrefs decides.
	/// </summary>
	public bool isUnlocked;
	public delegate void ShopYesPressed(GameObject go);
	/// <summary>
	/// Static, so one subscriber list is shared by every item, and handlers get the GameObject
	/// whose YES was pressed.
	/// </summary>
	public static event ShopYesPressed OnClicked;


	string myName;//имя объекта
	Sprite lockedSprite;//на что будет заменн выбранный элемент для минимизации
	Button lockButton;//кнопка, которой закрываем
	Transform parentPanel;
	GameObject warningWindow;

	void Start () {
		lockButton = null;
		// Needs a ShopComponent in the scene to supply the locked sprite.
		lockedSprite = FindObjectOfType <ShopComponent> ().lockedSprite;
		parentPanel = transform.parent;
		// The name is the PlayerPrefs key, so two items with the same name share one lock state.
		myName = this.gameObject.name;
		GetContentState ();
	}

	/// <summary>
	/// Creates the overlay as a sibling in the same panel, copying this item's anchors, size and
	/// world position so it covers the item, and clicking it opens the dialog.
	/// </summary>
	void InitLockButton()//кнопочка для превращения мини картинки на большую и для выключения той картинки, что будет большой.
	{
		var lockbuttonGo = new GameObject ("lockButton");
		lockbuttonGo.transform.SetParent (parentPanel);
		lockbuttonGo.transform.localScale = new Vector3 (1, 1, 1);
		var rt = lockbuttonGo.AddComponent <RectTransform> ();
		var myRt = this.gameObject.GetComponent <RectTransform> ();
		rt.anchorMin = myRt.anchorMin;
		rt.anchorMax = myRt.anchorMax;
		rt.sizeDelta = myRt.sizeDelta;
		var lockImage = lockbuttonGo.AddComponent <Image> ();
		lockImage.sprite = lockedSprite;
		lockbuttonGo.transform.position = gameObject.transform.position;
		lockButton = lockbuttonGo.AddComponent <Button> ();
		lockButton.onClick.AddListener (PressTheButton);
	}

	void CreateWarningWindow ()
	{
		var parentGo = new GameObject ("bgImage");
		parentGo.transform.SetParent (parentPanel);
		parentGo.transform.localScale = new Vector3 (1, 1, 1);
		var bgRt = parentGo.AddComponent <RectTransform> ();
		// Starts 1.5 screen heights above the panel's origin; PressTheButton then slides it to y
		// 0.
		bgRt.transform.localPosition = new Vector3 (0, Screen.height * 1.5f, parentPanel.position.z);
		// A transparent 2000×2000 button behind the window turns any click outside it into NO.
		bgRt.sizeDelta = new Vector2 (2000, 2000);
		var bgImage = parentGo.AddComponent <Image> ();
		bgImage.color = new Color32 (255, 255, 255, 0);
		var bgButton = parentGo.AddComponent <Button> ();
		bgButton.onClick.AddListener (PressNO);

		var windowGo = new GameObject ("window");
		windowGo.transform.SetParent (parentGo.transform);
		windowGo.transform.localScale = new Vector3 (1, 1, 1);
		var wrt = windowGo.AddComponent <RectTransform> ();
		wrt.transform.localPosition = new Vector3 (0, 38);
		wrt.sizeDelta = new Vector2 (502, 293);
		var windowImg = windowGo.AddComponent <Image> ();
		windowImg.color = new Color32 (0, 0, 0, 160);

		var warTextGo = new GameObject ("windowText");
		warTextGo.transform.SetParent (windowGo.transform);
		warTextGo.transform.localScale = new Vector3 (1, 1, 1);
		var warTrt = warTextGo.AddComponent <RectTransform> ();
		warTrt.transform.localPosition = new Vector3 (5, 63);
		warTrt.sizeDelta = new Vector2 (1043, 126);
		warTrt.transform.localScale = new Vector3 (0.4534f, 0.4534f, 0.4534f);
		var warText = warTextGo.AddComponent <Text> ();
		warText.text = "Watch Video to unlock?";
		warText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		warText.fontSize = 100;
		warText.horizontalOverflow = HorizontalWrapMode.Overflow;
		warText.verticalOverflow = VerticalWrapMode.Overflow;
		warText.color = Color.white;

		var noButtonGo = new GameObject ("NOButton");
		noButtonGo.transform.SetParent (windowGo.transform);
		noButtonGo.transform.localScale = new Vector3 (1, 1, 1);
		var noRt = noButtonGo.AddComponent <RectTransform> ();
		noRt.transform.localPosition = new Vector3 (-103, -70);
		noRt.sizeDelta = new Vector2 (146, 85);
		var noImg = noButtonGo.AddComponent <Image> ();
		noImg.color = new Color32 (255, 0, 0, 255);
		var noBu = noButtonGo.AddComponent <Button> ();
		noBu.onClick.AddListener (PressNO);

		var noTextGo = new GameObject ("noText");
		noTextGo.transform.SetParent (noButtonGo.transform);
		noTextGo.transform.localScale = new Vector3 (1, 1, 1);
		var noText_rt = noTextGo.AddComponent <RectTransform> ();
		noText_rt.transform.localPosition = new Vector3 (0, 0);
		noText_rt.sizeDelta = new Vector2 (154, 106);
		noText_rt.transform.localScale = new Vector3 (0.47309f, 0.47309f, 0.47309f);
		var noText = noTextGo.AddComponent <Text> ();
		noText.text = "NO";
		noText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		noText.fontSize = 100;
		noText.horizontalOverflow = HorizontalWrapMode.Overflow;
		noText.verticalOverflow = VerticalWrapMode.Overflow;
		noText.color = Color.black;

		var yesButtonGo = new GameObject ("yesButton");
		yesButtonGo.transform.SetParent (windowGo.transform);
		yesButtonGo.transform.localScale = new Vector3 (1, 1, 1);
		var yesRt = yesButtonGo.AddComponent <RectTransform> ();
		yesRt.transform.localPosition = new Vector3 (110, -65);
		yesRt.sizeDelta = new Vector2 (173, 95);
		var yesImg = yesButtonGo.AddComponent <Image> ();
		yesImg.color = new Color32 (62, 255, 0, 255);
		var yesBu = yesButtonGo.AddComponent <Button> ();
		yesBu.onClick.AddListener (PressYES);

		var yesTextgo = new GameObject ("yesText");
		yesTextgo.transform.SetParent (yesButtonGo.transform);
		yesTextgo.transform.localScale = new Vector3 (1, 1, 1);
		var yesRtText = yesTextgo.AddComponent <RectTransform> ();
		yesRtText.transform.localPosition = new Vector3 (0, 0);
		yesRtText.sizeDelta = new Vector2 (207.4f, 111.2f);
		yesRtText.transform.localScale = new Vector3 (0.69f, 0.69f, 0.69f);
		var yesText = yesTextgo.AddComponent <Text> ();
		yesText.text = "YES";
		yesText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		yesText.fontSize = 100;
		yesText.horizontalOverflow = HorizontalWrapMode.Overflow;
		yesText.verticalOverflow = VerticalWrapMode.Overflow;
		yesText.color = Color.black;


		// Only the newest dialog is kept: an earlier one still open is destroyed here.
		if (warningWindow != null) {
			Destroy (warningWindow);
		}
		warningWindow = parentGo;
	}

	void PressNO()
	{//выкл окно
		Destroy (warningWindow);
	}

	void PressYES()
	{//считаю, что загрузил видос, от него убираю окно, в контроллере отправляю сигнал, типа все выполнил.
		// The window closes before listeners run; this method itself does not touch the stored
		// state.
		Destroy (warningWindow);
		if (OnClicked != null) {
			OnClicked (this.gameObject);
		}
	}

	public void PressTheButton ()
	{//включаем предупреждение, загрузить видосик?
		// Unlocked items ignore the press.
		if (!isUnlocked) {
			CreateWarningWindow ();
			// Keeps the current z and moves over 0.3 seconds.
			StartCoroutine (MoveOverSeconds (warningWindow, new Vector3 (0, 0, warningWindow.transform.localPosition.z), 0.3f));
		}
	}

	/// <summary>
	/// Lerps with t = elapsed / seconds; at 60 fps and 0.3 s that is about 18 frames. The null
	/// check after each yield stops the coroutine if the window was destroyed mid-slide.
	/// </summary>
	public IEnumerator MoveOverSeconds (GameObject moveMe, Vector3 end, float seconds)
	{//двигаем окно за секунды, дабы был красивый эффект выскакивания.
		float elapsedTime = 0;
		Vector3 startPosition = moveMe.transform.localPosition;
		while (elapsedTime < seconds) {
			moveMe.transform.localPosition = Vector3.Lerp (startPosition, end, (elapsedTime / seconds));
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
			if (moveMe == null) {
				yield break;
			}
		}
		// The last lerp has t below 1, so this snaps exactly to the target.
		moveMe.transform.localPosition = end;
	}


	void GetContentState ()
	{//get state
		// On first run the inspector value is written so later reads find a key.
		if (!PlayerPrefs.HasKey (myName)) {
			PlayerPrefs.SetInt (myName, isUnlocked ? 1 : 0);
			PlayerPrefs.Save ();
		}
		// Any nonzero stored value counts as unlocked.
		isUnlocked = PlayerPrefs.GetInt (myName) != 0;

		SeeImageState ();
	}

	public void UnlockContent ()//сюда контроллер присылает инфу, что у нас что-то выполнилось и можно поменять PlayerPrefs, т.е. сбросить лок, и поменять на открыт для наших игроков.
	{//unlock content
		// Writes only when still locked; SeeImageState runs either way, so the overlay is hidden
		// even on a repeat call.
		if (PlayerPrefs.GetInt (myName) == 0) {
			PlayerPrefs.SetInt (myName, 1);
			PlayerPrefs.Save ();
			isUnlocked = true;
		}
		SeeImageState ();
	}

	void SeeImageState ()
	{//this function shows and hides lock button
		// Unlocked hides the current overlay; locked builds a new one.
		if (isUnlocked) {
			if (lockButton != null) {
				lockButton.gameObject.SetActive (false);
			}
		} else {
			InitLockButton ();
		}
	}
}
