using System.Collections.Generic;
using UnityEngine;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living {

public class DESpictureSkyNight : DESfigureAnim {

	private enum DESpictureSkyNightSprites {
		picture_skyStarA,
		picture_skyStarB,
		picture_skyStarC,
	}

	private List<tk2dSprite> starList;
	private List<tk2dSprite> randomList;
	private tk2dSprite starCurrent;

	protected override void Init() {
		// Listening to status changes
		GetStatus().OnStatusEvent += OnStatus;

		// Creating sprites
		GetSprite().SetEnum<DESpictureSkyNightSprites>().SetHide();

		// Linking with the parent picture sprites
		GetParent<DESpicture>().GetSprite().SetConflict(GetSprite());

		// Listening to figure changes
		GetFigure().OnHideEvent += OnHide;

		// Listening to audio
		GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;

		// Creating tweens
		GetTween()
			.SetProp(0.2f).SetListen(DEStweenListen.Alpha(0f, 1f).SetSetter(SetApply))
			.SetProp(1f, 0.5f).SetListen(DEStweenListen.Alpha(1f, 0f).SetSetter(SetApply));

		// Prepare stars
		starList = new List<tk2dSprite>();
		starList.Add(GetTrans("picture_skyStarA").GetComponent<tk2dSprite>());
		starList.Add(GetTrans("picture_skyStarB").GetComponent<tk2dSprite>());
		starList.Add(GetTrans("picture_skyStarC").GetComponent<tk2dSprite>());
	}

	private void OnStatus(DESevent eventObject) {
		if (GetStatus().IsValue(DESpictureStatus.night)) {
			GetSprite().SetShow();
			// Hide all stars
			foreach (tk2dSprite star in starList) {
				Color color = star.color;
				color.a = 0f;
				star.color = color;
			}
		} else {
			GetSprite().SetHide();
		}
	}

	private void OnHide(DESevent eventObject) {
		// Stop animation
		GetTween().SetPause();

		// Clear star randomization
		randomList = null;
	}

	private void OnValue(DESevent eventObject) {
		if (!GetStatus().IsValue(DESpictureStatus.night)) {
			return;
		}

		float value = GetFigure().GetAudio().GetValue();

		// Only a value of exactly 1 lights a new star.
		if (value == 1f) {
			// Hide current star
			if (starCurrent != null) {
				Color color = starCurrent.color;
				color.a = 0f;
				starCurrent.color = color;
			}

			// Prepare new star - as soon as all stars are glowed update list
			if (randomList == null || randomList.Count == 0) {
				randomList = new List<tk2dSprite>(starList);
				DESrandom.List(randomList, starCurrent);
			}

			// Select new star
			starCurrent = randomList[0]; randomList.RemoveAt(0);

			// Glow star
			GetTween().SetStart();
		}
	}

	/// <summary>
	/// Alpha setter for both tween parts: 0.2 s fade-in, then a fade-out. starCurrent must already
	/// be set before the tween starts.
	/// </summary>
	public void SetApply(iDEStweenCalc calcObject, float newValue) {
		// Apply changes to current star
		Color color = starCurrent.color;
		color.a = newValue;
		starCurrent.color = color;
	}
}

}
