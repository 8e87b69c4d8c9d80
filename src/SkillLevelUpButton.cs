/*
 * Each click raises the selected guardian's stored skill level by one and spends 1000 diamonds.
 */
using UnityEngine;

public class SkillLevelUpButton : MonoBehaviour {

	public UIGuardian uiGuardian;

	void OnClick () {
		PlayerPrefs.SetInt ("Skill0" + uiGuardian.select,
			PlayerPrefs.GetInt ("Skill0" + uiGuardian.select) + 1);
		SoomlaManager.soomlaIns.SpendDiamond (1000);
		uiGuardian.introductionChange = uiGuardian.select;
	}

}
