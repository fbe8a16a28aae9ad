/*
 * Lights one of three machine bulbs in a pattern set by the machine status. The bulb's side comes
 * from its object name. Each status change picks a pattern array for that side and resets the
 * position in it. Every delay tick of the parent figure's slow or fast invoke shows the current
 * entry and steps on, wrapping at the end.
 */
namespace landaRia.Project.Roof
{
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;

	public class DESmachineBulb : DESfigureAnim
	{
		#region Private Enum
		private enum DESmachineBulbType
		{
			left,
			middle,
			right
		}

		private enum DESmachineBulbSprites
		{
			machine_bulbRed,
			machine_bulbBlue,
			machine_bulbGreen
		}
		#endregion

		DESmachineBulbType bulbType;
		int delayCount;
		int[] showList;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetSprite().SetEnum<DESmachineBulbSprites>().SetHide();
			GetFigure().GetInvoke(DESmanagerNames.slow).OnDelayEvent += OnDelay;
			GetFigure().GetInvoke(DESmanagerNames.fast).OnDelayEvent += OnDelay;
			// The name is checked for left, then middle, then right. A name matching none leaves
			// bulbType at its default value, left.
			if (name.Contains(DESmachineBulbType.left.ToString()))
				bulbType = DESmachineBulbType.left;
			else if (name.Contains(DESmachineBulbType.middle.ToString()))
				bulbType = DESmachineBulbType.middle;
			else if (name.Contains(DESmachineBulbType.right.ToString()))
				bulbType = DESmachineBulbType.right;
		}

		#region Status

		void OnStatus(DESevent eventObject)
		{
			DESmachineStatus machineStatus = GetStatus().GetValue<DESmachineStatus>();
			// Restarting at 0 matters because the patterns differ in length. A stale index from
			// the 12-entry xmas list would run past the end of the 2-entry baby list.
			delayCount = 0;
			switch (machineStatus)
			{
				// Idle only hides the sprite and keeps the previous showList.
				case DESmachineStatus.idle:
					GetSprite().SetHide();
					break;

				case DESmachineStatus.dragon:
					// Dragon rotates the colors across the three bulbs, each bulb one step ahead
					// of the one to its left. On tick 0, for example, left, middle and right show
					// 1, 2 and 3, which are red, green and blue.
					if (bulbType == DESmachineBulbType.left)
						showList = new int[] { 1, 2, 3 };
					else if (bulbType == DESmachineBulbType.middle)
						showList = new int[] { 2, 3, 1 };
					else if (bulbType == DESmachineBulbType.right)
						showList = new int[] { 3, 1, 2 };
					break;

				case DESmachineStatus.baby:
					if (bulbType == DESmachineBulbType.left)
						showList = new int[] { 0, 0 };
					else if (bulbType == DESmachineBulbType.middle)
						showList = new int[] { 1, 0 };
					else if (bulbType == DESmachineBulbType.right)
						showList = new int[] { 0, 0 };
					break;

				case DESmachineStatus.child:
					if (bulbType == DESmachineBulbType.left)
						showList = new int[] { 2, 2, 0, 0 };
					else if (bulbType == DESmachineBulbType.middle)
						showList = new int[] { 0, 0, 2, 2 };
					else if (bulbType == DESmachineBulbType.right)
						showList = new int[] { 2, 2, 0, 0 };
					break;

				case DESmachineStatus.police:
					if (bulbType == DESmachineBulbType.left)
						showList = new int[] { 3, 0, 3, 3 };
					else if (bulbType == DESmachineBulbType.middle)
						showList = new int[] { 3, 3, 0, 3 };
					else if (bulbType == DESmachineBulbType.right)
						showList = new int[] { 3, 3, 3, 0 };
					break;

				case DESmachineStatus.xmas:
					if (bulbType == DESmachineBulbType.left)
						showList = new int[] { 1, 1, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1 };
					else if (bulbType == DESmachineBulbType.middle)
						showList = new int[] { 0, 0, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0 };
					else if (bulbType == DESmachineBulbType.right)
						showList = new int[] { 1, 1, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1 };
					break;
			}
		}

		#endregion Status
		#region Invoke Events

		void OnDelay(DESevent<DESinvoke> eventObject)
		{
			if (showList == null)
				return;
			// Entry 1 is red, 2 is green, 3 is blue, and 0 or any other value hides the bulb. For
			// example, the police middle list 3, 3, 0, 3 shows blue, blue, off, blue.
			if (showList[delayCount] == 1)
				GetSprite().SetDisplay(DESmachineBulbSprites.machine_bulbRed);
			else if (showList[delayCount] == 2)
				GetSprite().SetDisplay(DESmachineBulbSprites.machine_bulbGreen);
			else if (showList[delayCount] == 3)
				GetSprite().SetDisplay(DESmachineBulbSprites.machine_bulbBlue);
			else
				GetSprite().SetHide();

			delayCount++;
			// The count resets when it reaches the list length. With a four-entry list, for
			// example, it resets after the fourth tick, so the next tick reads index 0.
			if (delayCount > 0 && delayCount % showList.Length == 0)
				delayCount = 0;
		}

		#endregion Invoke Events
	}
}
