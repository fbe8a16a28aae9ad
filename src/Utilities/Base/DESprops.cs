/*
 * Editor tool that gathers variants of one prop (the target and sibling transforms that
 * DEStransform.Children returns for the target's parent and name) into a config list. It lets a
 * designer show, hide, fade and step through those variants while editing. SetUpdate rebuilds the
 * list from the scene on almost every call, tagging each non-target variant EditorOnly and marking
 * it as excluded from builds. The Get methods read the recorded local values by index. In play
 * mode the editing calls return early and Awake deletes the EditorOnly variants, so only the
 * target and the serialized values remain.
 */
using UnityEngine;
using System.Collections.Generic;

namespace landaRia.Utilities.Base
{
    [ExecuteInEditMode]
    public class DESprops : MonoBehaviour
    {
        // assign
        public Transform target;

        // private
        [SerializeField] private List<DESpropsConfig> config;

        /// <summary>
        /// Index of the variant last shown through SetShow; SetBack and SetNext step from it. It
        /// starts at 0 and is not serialized.
        /// </summary>
        private int showIndex;
        // ------------------------------------------------------------------------
        // UnityEngine

        private void Awake()
        {
            // While playing, SetUpdate never runs, so config is the list serialized from the
            // editor.
            if (Application.isPlaying && config != null)
            {
                // Initial state option
                SetAlpha(target.GetComponent<tk2dSprite>(), 1f);

                foreach (DESpropsConfig datum in config)
                {
                    // Every variant except the target was tagged EditorOnly by SetUpdate; clearing
                    // trans makes later show, hide and alpha calls skip the destroyed entry.
                    if (datum.trans != null && datum.trans.tag == "EditorOnly")
                    {
                        // Remove for Runtime
                        Destroy (datum.trans.gameObject);
                        datum.trans = null;
                    }
                }
            }
        }
        // ------------------------------------------------------------------------
        // Custom methods

        // Get configuration
        public DESpropsConfig GetConfig(int pos)
        {
            // A missing list or an out-of-range index gives a fresh default entry instead of null:
            // its name is null and its vectors are zero. For example, GetPosition(-1, new
            // Vector3(1, 0, 0)) returns (1, 0, 0).
            return config != null && pos >= 0 &&
                pos < config.Count ? config[pos] : new DESpropsConfig();
        }

        // Get Name
        public string GetName(int pos)
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.name : string.Empty;
        }

        // Get Position
        public Vector3 GetPosition(int pos, Vector3 shiftValue = default(Vector3))
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.position + shiftValue : Vector3.zero;
        }

        // Get Position's X
        public float GetPositionX(int pos, float shiftValue = 0f)
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.position.x + shiftValue : 0f;
        }

        // Get Position's Y
        public float GetPositionY(int pos, float shiftValue = 0f)
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.position.y + shiftValue : 0f;
        }

        // Get Rotation
        public Vector3 GetRotation(int pos, Vector3 shiftValue = default(Vector3))
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.rotation + shiftValue : Vector3.zero;
        }

        // Get Rotation's Z
        public float GetRotationZ(int pos, float shiftValue = 0f)
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.rotation.z + shiftValue : 0f;
        }

        // Get Move
        public Vector3 GetMove(int pos, Vector3 shiftValue = default(Vector3))
        {
            DESpropsConfig datum = GetConfig(pos);
            return datum != null ? datum.move + shiftValue : Vector3.zero;
        }

        // Length
        public int GetLength()
        {
            // This counts the current list, which SetUpdate replaces on each editor call.
            return config.Count;
        }

        // Show All
        public void SetShow()
        {
            if (Application.isPlaying)
            {
                return;
            }

            // The list is rebuilt here, and each SetShow(i) below rebuilds it again.
            SetUpdate();

            for (int i = 0; i < config.Count; i++)
            {
                SetShow(i);
            }
        }

        // Show
        public Transform SetShow(int paramIndex)
        {
            if (Application.isPlaying)
            {
                return null;
            }

            SetUpdate();

            // Indexes are checked against the freshly rebuilt list, not the one the caller may
            // have read before.
            if (paramIndex < 0 || paramIndex >= config.Count)
            {
                return null;
            }

            // showIndex moves even when the chosen entry has no transform.
            showIndex = paramIndex;

            DESpropsConfig datum = config[paramIndex];
            if (datum.trans != null)
            {
                MeshRenderer[] meshRenderers = datum.trans.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer renderer in meshRenderers)
                {
                    // Every MeshRenderer under the variant is enabled and its tk2d sprite goes
                    // back to full alpha, which undoes an earlier fade.
                    renderer.enabled = true;

                    tk2dSprite tk2d = renderer.transform.GetComponent<tk2dSprite>();
                    if (tk2d != null)
                    {
                        SetAlpha(tk2d, 1f);
                    }
                }

                return datum.trans;
            }

            return null;
        }

        // Hide All
        public void SetHide()
        {
            if (Application.isPlaying)
            {
                return;
            }

            SetUpdate();

            for (int i = 0; i < config.Count; i++)
            {
                SetHide(i);
            }
        }

        // Hide
        public void SetHide(int paramIndex)
        {
            if (Application.isPlaying)
            {
                return;
            }

            SetUpdate();

            if (paramIndex < 0 || paramIndex >= config.Count)
            {
                return;
            }

            DESpropsConfig datum = config[paramIndex];
            if (datum.trans != null)
            {
                MeshRenderer[] meshRenderers = datum.trans.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer renderer in meshRenderers)
                {
                    // Hiding only disables renderers and leaves sprite alpha unchanged.
                    renderer.enabled = false;
                }
            }
        }

        // Toggles
        public void SetToggle(int paramIndex)
        {
            // There is no play-mode check here; while playing, SetShow and SetHide return early,
            // so toggling then changes nothing.
            SetUpdate();

            if (paramIndex < 0 || paramIndex >= config.Count)
            {
                return;
            }

            DESpropsConfig datum = config[paramIndex];
            if (datum.trans != null)
            {
                // Only the first renderer found decides the state; a version with no MeshRenderer
                // leaves renderer and tk2d null and is shown.
                MeshRenderer renderer = datum.trans.GetComponentInChildren<MeshRenderer>();
                tk2dSprite tk2d = renderer != null ? renderer.transform.GetComponent<tk2dSprite>() : null;
                if (tk2d != null && renderer.enabled)
                {
                    // A variant counts as shown only when its renderer is enabled and its alpha is
                    // exactly 1, and then it is hidden. A faded variant (alpha 0.5) is shown at
                    // full alpha instead.
                    if (tk2d.color.a == 1f)
                    {
                        SetHide(paramIndex);
                    }
                    else
                    {
                        SetShow(paramIndex);
                    }
                }
                else
                {
                    SetShow(paramIndex);
                }
            }
        }

        // Back
        public Transform SetBack()
        {
            if (Application.isPlaying)
            {
                return null;
            }

            SetUpdate();

            // This steps back with wrap-around: with 3 entries and showIndex 0, index becomes 2.
            int index = showIndex;
            --index;
            if (index < 0)
            {
                index = config.Count - 1;
            }

            Transform trans = null;
            // Only the chosen variant is shown and all others are hidden; SetShow also records the
            // new showIndex. With an empty list, index is -1, the loop is skipped and null is
            // returned.
            for (int i = 0; i < config.Count; i++)
            {
                if (i == index)
                {
                    trans = SetShow(i);
                }
                else
                {
                    SetHide(i);
                }
            }

            return trans;
        }

        // Next
        public Transform SetNext()
        {
            if (Application.isPlaying)
            {
                return null;
            }

            SetUpdate();

            // This steps forward with wrap-around: with 3 entries and showIndex 2, index becomes
            // 0.
            int index = showIndex;
            ++index;
            if (index > config.Count - 1)
            {
                index = 0;
            }

            Transform trans = null;
            for (int i=0; i < config.Count; i++)
            {
                if (i == index)
                {
                    trans = SetShow(i);
                }
                else
                {
                    SetHide(i);
                }
            }

            return trans;
        }

        // Set Alpha
        public void SetAlpha(float alphaValue)
        {
            if (Application.isPlaying)
            {
                return;
            }

            SetUpdate();

            for (int i = 0; i < config.Count; i++)
            {
                SetAlpha(i, alphaValue);
            }
        }

        // Set Alpha with param
        public void SetAlpha(int paramIndex, float alphaValue)
        {
            // There is no play-mode check here: while playing, SetShow returns early, but the
            // alpha loop below still runs on the serialized list.
            SetUpdate();

            if (paramIndex < 0 || paramIndex >= config.Count)
            {
                return;
            }

            DESpropsConfig datum = config[paramIndex];
            if (datum.trans != null)
            {
                // SetShow runs first and resets alpha to 1 while enabling renderers, so the loop
                // then leaves the variant visible at the requested alpha.
                SetShow(paramIndex);

                tk2dSprite[] tk2ds = datum.trans.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite tk2d in tk2ds)
                {
                    SetAlpha(tk2d, alphaValue);
                }
            }
        }
        // ------------------------------------------------------------------------
        // Custom object
        #region Configure

        // Update configure
        public void SetUpdate()
        {
            if (Application.isPlaying)
            {
                return;
            }

            // The previous list is discarded, including any values edited in the inspector, and
            // rebuilt from the scene.
            config = new List<DESpropsConfig>();
            // With no target assigned, the first child becomes the target; with no children, the
            // list stays empty.
            target = target == null && transform.childCount > 0 ? transform.GetChild(0) : target;

            if (target == null)
            {
                return;
            }

            List<Transform> targets = Core.DEStransform.Children(target.parent, target.name, true);
            foreach (Transform trans in targets)
            {
                // Transforms that carry a tk2dSpriteCollectionData are not treated as variants.
                if (trans.GetComponent<tk2dSpriteCollectionData>() == null)
                {
                    DESpropsConfig datum = new DESpropsConfig();
                    config.Add(datum);

                    datum.trans = trans;
                    // The target stays Untagged; each other variant is tagged EditorOnly, so Awake
                    // deletes it at runtime, and DontSaveInBuild keeps it out of builds.
                    trans.tag = target == trans ? 
                        "Untagged" : 
                        "EditorOnly";

                    if (target != trans)
                    {
                        trans.hideFlags = HideFlags.DontSaveInBuild;

                        // prefix with '# ' if missing
                        if (!trans.name.StartsWith("# ", global::System.StringComparison.Ordinal))
                        {
                            trans.name = "# " + trans.name;
                        }
                    }

                    // These local values are captured again on every rebuild, so they follow the
                    // scene as it is edited.
                    datum.name = trans.name;
                    datum.position = trans.localPosition;
                    datum.rotation = trans.localEulerAngles;
                    datum.scale = trans.localScale;
                }
            }
        }

        // Change Alpha
        public void SetAlpha(tk2dSprite tk2d, float alphaValue)
        {
            // A null sprite is ignored, and only the alpha channel of the color is replaced.
            if (tk2d == null)
            {
                return;
            }

            Color tempColor = tk2d.color;

            tempColor.a = alphaValue;
            tk2d.color = tempColor;
        }

        #endregion
    }
}
