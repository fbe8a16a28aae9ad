/*
 * Opens and closes the fish's mouth while the parent clip plays, and blows bubbles while it is
 * open. One invoke queue pairs the closed sprite with a random 2 to 10 second delay and the open
 * sprite with 1 to 3 seconds. A second invoke, keyed by open, fires every 0.6 to 1.5 seconds and
 * spawns a bubble. Hiding the figure pauses both invokes and destroys the bubbles.
 */
namespace landaRia.Project.Bath
{
  using Utilities.Events;
  using Utilities.Manager;
  using Utilities.Core;

  using UnityEngine;

  using global::System;

  /// <summary>
  /// Clones of mouthBubble are removed on hide only if they carry a DESholeFishBubble component,
  /// since the cleanup finds them by that type.
  /// </summary>
  public class DESholeFishMouth : DESfigureAnim
  {
    // Bubble object
    public GameObject mouthBubble;

    private enum DESholeFishMouthSprites { closed, open }

    protected override void Init()
    {
      GetParent<DESholeClip>().GetMecanim().OnStateEvent += OnState;

      // Set mouth sprite
      GetSprite().SetEnum<DESholeFishMouthSprites>();

      // Hide mouth sprite
      GetFigure().OnHideEvent += OnHide;
      GetInvoke().SetQueue(-1).SetRandom(2, 10, DESholeFishMouthSprites.closed)
                              .SetRandom(1, 3, DESholeFishMouthSprites.open).OnDelayEvent += OnDelay;

      // Add open sprite mouth bubbles
      GetInvoke(DESholeFishMouthSprites.open).SetRandom(0.6f, 1.5f).SetRepeat().OnDelayEvent += OnBubble;
    }
    private void OnState(DESevent<DESmecanim> eventObject)
    {
      if (eventObject.target.IsState(DESstateID.play))
      {
        GetInvoke().SetTrigger(DESholeFishMouthSprites.open).SetStart();
      }
      else if (eventObject.target.IsState(DESstateID.hide))
      {
        // Hide triggers closed while pausing, so the mouth is not left showing the open sprite.
        GetInvoke().SetTrigger(DESholeFishMouthSprites.closed).SetPause();
      }
    }
    private void OnDelay(DESevent<DESinvoke> eventObject)
    {
      // Save sprite enum from event
      Enum mouthSprites = eventObject.target.GetValue();

      // Display sprite
      GetSprite().SetDisplay(mouthSprites);

      // Enum can't be compared logically, parse as object

      if (mouthSprites.Equals(DESholeFishMouthSprites.open))
      {
        // The bubble invoke runs only while the open sprite is shown, so bubbles come just from an
        // open mouth.
        GetInvoke(DESholeFishMouthSprites.open).SetStart();
      }
      else
      {
        GetInvoke(DESholeFishMouthSprites.open).SetPause();
      }
    }
    private void OnBubble(DESevent<DESinvoke> eventObject)
    {
      // The clone is created at the world origin, then parented to the DESholeAnim. Setting
      // localPosition afterwards places it 0.15 below that parent's origin.
      GameObject picBubble = Instantiate(mouthBubble, new Vector3(0, 0, 0), Quaternion.identity);
      picBubble.transform.parent = GetParent<DESholeAnim>().transform;
      picBubble.transform.localPosition = new Vector3(0, -0.15f, 0);
    }

    private void OnHide(DESevent eventObject)
    {
      // Pause sprite change
      GetInvoke().SetPause();
      GetInvoke(DESholeFishMouthSprites.open).SetPause();

      // Destroy any bubbles created
      DEStransform.Destroy<DESholeFishBubble>(GetParent<DESholeAnim>().transform);
    }
  }
}
