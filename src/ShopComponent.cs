using UnityEngine;

/// <summary>
/// The shop's controller: supplies the locked sprite, and unlocks the item whose YES was pressed
/// (YES counts as the video watched).
/// </summary>
public class ShopComponent:MonoBehaviour
{
	public Sprite lockedSprite;

	void OnEnable ()
	{
		ShopMinion.OnClicked += Unlock;
	}

	void OnDisable ()
	{
		ShopMinion.OnClicked -= Unlock;
	}

	void Unlock (GameObject go)
	{
		go.GetComponent <ShopMinion> ().UnlockContent ();
	}
}
