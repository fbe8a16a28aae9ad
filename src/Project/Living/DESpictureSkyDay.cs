/*
 * Drifts the two daytime cloud sprites, A and B, while the picture is shown, each on its own
 * repeating tween. A cycle first blends a cloud to a random point at X -1. After a random delay of
 * 1 to 3 seconds, it moves the cloud from a random point at X 1 to a new point at X -1. Cloud B
 * uses Y 0.6 to 0.8 and durations of 15 to 20 seconds, against 0.3 to 0.5 and 10 to 15 seconds for
 * A. Idle and night hide both sprites and pause both tweens.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Living {

public class DESpictureSkyDay : DESfigureAnim {

	private enum DESpictureSkyDaySprites {
		picture_skyCloudA,
		picture_skyCloudB,
	}

	protected override void Init() {
		// Listening to status changes
		GetStatus().OnStatusEvent += OnStatus;

		// Creating sprites
		GetSprite().SetEnum<DESpictureSkyDaySprites>().SetHide();

		// Creating animation
		DEStweenCalc tweenMoveAMinus = DEStween
			.Vector().SetStart().SetProperty(DEStweenValue.pos)
			.SetTarget().SetProperty(DEStweenValue.pos).SetValue(UnityEngine.Vector3.zero).SetRandom(new UnityEngine.Vector3(-1f, 0.3f, 4f), new UnityEngine.Vector3(-1f, 0.5f, 4f));
		// Both ends are randomised: X is fixed at 1 for the start and -1 for the target, Y is
		// picked between the two bounds, and Z stays at 4.
		DEStweenCalc tweenMovePlus = DEStween
			.Vector().SetStart().SetProperty(DEStweenValue.pos).SetValue(UnityEngine.Vector3.zero).SetRandom(new UnityEngine.Vector3(1f, 0.3f, 4f)	, new UnityEngine.Vector3(1f, 0.5f, 4f))
			.SetTarget().SetProperty(DEStweenValue.pos).SetValue(UnityEngine.Vector3.zero).SetRandom(new UnityEngine.Vector3(-1f, 0.3f, 4f), new UnityEngine.Vector3(-1f, 0.5f, 4f));
		GetTween(DESpictureSkyDaySprites.picture_skyCloudA)
			.SetState().SetRepeat(-1)
			.SetTrans(DESpictureSkyDaySprites.picture_skyCloudA).SetBlend().SetProp().SetDuration(10f).SetListen(tweenMoveAMinus)
			.SetTime().SetProp().SetDelay(1f, 3f).SetDuration(10f, 15f).SetListen(tweenMovePlus);

		DEStweenCalc tweenMoveBMinus = DEStween
			.Vector().SetStart().SetProperty(DEStweenValue.pos)
			.SetTarget().SetProperty(DEStweenValue.pos).SetValue(UnityEngine.Vector3.zero).SetRandom(new UnityEngine.Vector3(-1f, 0.6f, 4f), new UnityEngine.Vector3(-1f, 0.8f, 4f));
		DEStweenCalc tweenMoveBPlus = DEStween
			.Vector().SetStart().SetProperty(DEStweenValue.pos).SetValue(UnityEngine.Vector3.zero).SetRandom(new UnityEngine.Vector3(1f, 0.6f, 4f), new UnityEngine.Vector3(1f, 0.8f, 4f))
			.SetTarget().SetProperty(DEStweenValue.pos).SetValue(UnityEngine.Vector3.zero).SetRandom(new UnityEngine.Vector3(-1f, 0.6f, 4f), new UnityEngine.Vector3(-1f, 0.8f, 4f));
		GetTween(DESpictureSkyDaySprites.picture_skyCloudB)
			.SetState().SetRepeat(-1)
			.SetTrans(DESpictureSkyDaySprites.picture_skyCloudB).SetBlend().SetProp().SetDuration(15f).SetListen(tweenMoveBMinus)
			.SetTime().SetProp().SetDelay(1f, 3f).SetDuration(15f, 20f).SetListen(tweenMoveBPlus);
	}

	private void OnStatus(DESevent eventObject) {
		DESpictureStatus pictureStatus = GetStatus().GetValue<DESpictureStatus>();

		switch (pictureStatus) {
			case DESpictureStatus.idle: {
				GetSprite().SetHide();
				GetTween(DESpictureSkyDaySprites.picture_skyCloudA).SetPause();
				GetTween(DESpictureSkyDaySprites.picture_skyCloudB).SetPause();
			} break;

			case DESpictureStatus.show: {
				GetSprite().SetShow();
				// Both clouds restart with selection 0 each time the picture is shown.
				GetTween(DESpictureSkyDaySprites.picture_skyCloudA).SetSelect(0).SetStart();
				GetTween(DESpictureSkyDaySprites.picture_skyCloudB).SetSelect(0).SetStart();
			} break;

			case DESpictureStatus.night: {
				GetSprite().SetHide();
				GetTween(DESpictureSkyDaySprites.picture_skyCloudA).SetPause();
				GetTween(DESpictureSkyDaySprites.picture_skyCloudB).SetPause();
			} break;
		}
	}
}

}
