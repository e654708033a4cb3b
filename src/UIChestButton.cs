/*
 * A chest button worth a number of coins. Its label starts hidden, and a click reports the coins
 * and the chest's world position to Panel. UnHideReward writes the amount into the label and shows
 * it.
 */
using UnityEngine;

public class UIChestButton : UILogoAnim {
	public int coins;
	public UILabel RewardLabel;
	public UIPanelChests Panel;

	void Awake() {
		RewardLabel.gameObject.SetActive(false);
	}

	void OnClick() {
		Panel.ClickOnChest(coins, transform.position);
	}

	public void UnHideReward() {
		RewardLabel.text = coins.ToString();
		RewardLabel.gameObject.SetActive(true);
	}
}
