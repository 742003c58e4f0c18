/*
 * Implements the transform contract on GO, which comes from the SRBaseBindEntity base, and
 * declares no fields of its own. Every public method first checks GO for null and, when it is
 * missing, returns a neutral value (a zero vector, a zero angle or an all-zero quaternion),
 * usually after logging, instead of throwing. Child methods resolve a slash-separated path below
 * GO. Most of them bail out on an empty path or a missing child, while GetChildDirection,
 * TransformPoint and InverseTransformPoint fall back to GO itself.
 */
using Autofac;
using AgentSystem;
using UnityEngine;
using ASETool;
using System;
using QuariNex.Tweening;

namespace ASE3dFramework
{
    /// <summary>
    /// Int codes accepted by GetChildDirection's dir argument; callers pass the explicit values 0
    /// to 5, so renumbering changes which axis a caller gets.
    /// </summary>
    public enum DirectionType
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
        Forward = 4,
        Back = 5,
    }
    [RegisterAttribute(Singleton = false)]
    class TransformAction : SRBaseBindEntity, ITransformAction
    {
        public Vector3 GetPosition()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return Vector3.zero;
            }
            return GO.transform.position;
        }

        public Vector3 GetLocalPosition()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return Vector3.zero;
            }
            // Parent-relative position; it matches GetPosition only when there is no parent or the
            // parent's transform is identity.
            return GO.transform.localPosition;
        }

        public void SetLocalPosition(float x, float y, float z)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            GO.transform.localPosition = new Vector3(x, y, z);
        }

        public void SetPosition(float x, float y, float z)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            GO.transform.position = new Vector3(x, y, z);
        }

        public Quaternion GetRotation()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                // new Quaternion() has all four components zero, which differs from
                // Quaternion.identity (0,0,0,1).
                return new Quaternion();
            }
            return GO.transform.rotation;
        }

        public void SetRotation(float x, float y, float z, float w)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            // The four values are used as raw quaternion components, not as Euler angles; use
            // SetEulerAngles to pass degrees.
            GO.transform.rotation = new Quaternion(x, y, z, w);
        }

        public Vector3 GetEulerAngles()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return new Vector3();
            }
            // Unity reports Euler angles in the 0 to 360 range, so a y set as -90 reads back as
            // 270.
            return GO.transform.eulerAngles;
        }

        public void SetEulerAngles(float x, float y, float z)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            GO.transform.eulerAngles = new Vector3(x, y, z);
        }

        public Vector3 GetScale()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return Vector3.zero;
            }
            // Returns localScale, relative to the parent, not the world-space lossyScale.
            return GO.transform.localScale;
        }

        public void SetScale(float x, float y, float z)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            GO.transform.localScale = new Vector3(x, y, z);
        }

        public void ChangeScale(Vector3 scale)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            // Additive, not multiplicative: localScale (1,1,1) with scale (0.5,0,-0.2) becomes
            // (1.5,1,0.8), and repeated calls keep adding.
            GO.transform.localScale = GO.transform.localScale + scale;
        }

        public void LookAt(Vector3 pos, float time = 0f)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            // Turns GO in one step so that its forward axis points at the world-space point pos.
            GO.transform.LookAt(pos);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            if (GO == null)
            {
                return;
            }
            // Rotates by angle degrees about axis through the world point point, moving position
            // as well as orientation; unlike most methods here, a null GO returns without logging.
            GO.transform.RotateAround(point, axis, angle);
        }

        public Vector3 GetUp()
        {
            if (GO == null)
            {
                return Vector3.zero;
            }
            // World-space up axis of GO as a unit vector; zero when GO is null.
            return GO.transform.up;
        }

        /// <summary>
        /// lastAngle is the angle already applied and angle the target. With tween, each frame
        /// rotates by the step since the last frame, so going from 30 to 90 turns 60 degrees in
        /// total over 0.6 seconds. Without tween the same turn, angle - lastAngle, is applied at
        /// once.
        /// </summary>
        public void RotateChildAround(string path, Vector3 point, Vector3 axis, float lastAngle, float angle, bool tween, Action tweenCB = null)
        {
            if (GO == null)
            {
                return;
            }
            // FindChild takes a slash-separated path below GO, such as a/b, and returns null when
            // any segment is missing; a missing child returns silently.
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                return;
            }
            // currAngle is the value the tween drives and tempAngle is the value at the previous
            // step; the lambdas capture both, so they outlive this call while the tween runs.
            float currAngle = lastAngle;
            float tempAngle = currAngle;
            if (tween)
            {
                DOTween.To(() => { return currAngle; }, a =>
                {
                    currAngle = a;
                    // Passing the absolute currAngle here would compound the turn, because each
                    // RotateAround call adds to the current pose.
                    trans.RotateAround(point, axis,currAngle - tempAngle);
                    if (tweenCB != null)
                    {
                        tweenCB();
                    }
                    // Must run after RotateAround so that the next step measures from the angle
                    // just applied.
                    tempAngle = currAngle;
                }, angle, 0.6f).SetEase(Ease.OutQuad).SetAutoKill(true);
            }
            else
            {
                // Applies the whole turn in one call; when lastAngle equals angle, nothing moves.
                trans.RotateAround(point, axis, angle - lastAngle);
            }
        }

        public void Show()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            // Hiding deactivates every child along with GO, but Show re-enables only GO itself;
            // children that were set inactive on their own stay inactive.
            GO.SetActive(true);
        }

        public void ShowChild(string path)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            // Empty paths are rejected before the lookup, so the child show and hide methods never
            // act on GO itself.
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction ShowChild 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction ShowChild Transform异常");
                return;
            }
            trans.gameObject.SetActive(true);
        }

        public void Hide()
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            GO.SetActive(false);
        }

        public void HideChild(string path)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction HideChild 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction HideChild Transform异常");
                return;
            }
            trans.gameObject.SetActive(false);
        }

        public void Enable(bool bl)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            // Same as Show or Hide, chosen by bl.
            GO.SetActive(bl);
        }

        /// <summary>
        /// Not part of ITransformAction. Enumerating a Transform yields only its direct children,
        /// so this sets their layers but leaves GO and any deeper descendants on their current
        /// layers.
        /// </summary>
        public void SetLayer(int layer)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return;
            }
            foreach (var item in GO.transform)
            {
                var trans = item as Transform;
                trans.gameObject.layer = layer;
            }
        }

        public Vector3 GetChildEulerAngles(string path,bool isLocal = true)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction GetEulerAngles 模型异常");
                return Vector3.zero;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction GetEulerAngles 路径异常");
                return Vector3.zero;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction GetEulerAngles Transform异常");
                return Vector3.zero;
            }
            Vector3 angles = Vector3.zero;
            // isLocal chooses angles relative to the parent or in world space; both come back in
            // the 0 to 360 range.
            if (isLocal)
            {
                angles = trans.localEulerAngles;
            }
            else
            {
                angles = trans.eulerAngles;
            }
            return angles;
        }

        public Vector3 GetChildPosition(string path, bool isLocal = true)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction GetPosition 模型异常");
                return Vector3.zero;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction GetPosition 路径异常");
                return Vector3.zero;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction GetPosition Transform异常");
                return Vector3.zero;
            }
            Vector3 pos = Vector3.zero;
            if (isLocal)
            {
                pos = trans.localPosition;
            }
            else
            {
                pos = trans.position;
            }
            return pos;
        }

        public void SetChildEulerAngles(string path, Vector3 angles, bool isLocal = true)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction SetEulerAngles 模型异常");
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction SetEulerAngles 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction SetEulerAngles Transform异常");
                return;
            }
            // Writing Euler angles replaces the whole rotation; Unity stores it as a quaternion,
            // so reading it back can give an equivalent but different triple.
            if (isLocal)
            {
                trans.localEulerAngles = angles;
            }
            else
            {
                trans.eulerAngles = angles;
            }
        }

        public void SetChildPosition(string path, Vector3 pos, bool isLocal = true)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction SetPosition 模型异常");
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction SetPosition 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction SetPosition Transform异常");
                return;
            }
            // With isLocal false the world position is written, and Unity derives the local
            // position from the parent.
            if (isLocal)
            {
                trans.localPosition = pos;
            }
            else
            {
                trans.position = pos;
            }
        }

         public void SetChildLookAt(string path, Vector3 point)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction SetPosition 模型异常");
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction SetPosition 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction SetPosition Transform异常");
                return;
            }
            // Aims the child's forward axis at point, a world-space position.
            trans.LookAt(point);
        }

        public void SetChildScale(string path, Vector3 scale)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction SetPosition 模型异常");
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction SetPosition 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction SetPosition Transform异常");
                return;
            }
            // Sets localScale relative to the parent, replacing it rather than adding to it as
            // ChangeScale does.
            trans.localScale = scale;
        }

        public double GetEngularWithHorizontalPanel()
        {
            if (GO == null)
            {
                Debug.Log("GetEngularWithHorizontalPanel 模型异常");
                return 0;
            }
            // Vector3.Angle gives 0 to 180 degrees: 0 when GO stands upright, 90 when it lies on
            // its side and 180 when it is upside down.
            return Vector3.Angle(GO.transform.up, Vector3.up);
        }

        public double GetEngularWithWorldY(Vector3 direction)
        {
            if (GO == null)
            {
                Debug.LogError("GetEngularWithHorizontalPanel 模型异常");
                return 0;
            }
            // The result depends only on direction: (1,1,0) gives 45 and (0,-1,0) gives 180, and
            // GO only has to be non-null.
            return Vector3.Angle(direction, Vector3.up);
        }
        public Vector3 GetChildDirection(string path, int dir)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction GetChildDirection 模型异常");
                return Vector3.zero;
            }
            Transform childTrans;
            if (string.IsNullOrEmpty(path))
            {
                // An empty path means GO's own axes, whereas the other child methods reject an
                // empty path.
                childTrans = GO.transform;
            }
            else
            {
                childTrans = GO.transform.FindChild(path);
            }
            if (childTrans == null)
            {
                Debug.Log("ChildrenTransformAction GetChildDirection 模型异常");
                return Vector3.zero;
            }
            // Returns world-space unit vectors; for example, dir 2 gives -right and dir 5 gives
            // -forward.
            switch (dir)
            {
                case (int)DirectionType.Up:
                    return childTrans.up;
                case (int)DirectionType.Down:
                    return -childTrans.up;
                case (int)DirectionType.Left:
                    return -childTrans.right;
                case (int)DirectionType.Right:
                    return childTrans.right;
                case (int)DirectionType.Forward:
                    return childTrans.forward;
                case (int)DirectionType.Back:
                    return -childTrans.forward;
            }
            // Any dir outside 0 to 5 falls through to a zero vector, the same value returned for a
            // missing GO or child.
            return Vector3.zero;
        }

        public void SetChildRotation(string path, float x, float y, float z, float w, bool isLocal = true)
        {
            if (GO == null)
            {
                Debug.Log("ChildrenTransformAction SetEulerAngles 模型异常");
                return;
            }
            if (string.IsNullOrEmpty(path))
            {
                Debug.Log("ChildrenTransformAction SetEulerAngles 路径异常");
                return;
            }
            var trans = GO.transform.FindChild(path);
            if (trans == null)
            {
                Debug.Log("ChildrenTransformAction SetEulerAngles Transform异常");
                return;
            }
            // The components are assigned as given, with no conversion from Euler angles.
            var ratation = new Quaternion(x, y, z, w);
            if (isLocal)
            {
                trans.localRotation = ratation;
            }
            else
            {
                trans.rotation = ratation;
            }
        }

        public Vector3 TransformPoint(string childPath, float x, float y, float z)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return Vector3.zero;
            }
            // Converts a point from the chosen transform's local space to world space, applying
            // its position, rotation and scale: for a child at world (0,1,0), unrotated with scale
            // 2, (1,0,0) maps to (2,1,0).
            if (string.IsNullOrEmpty(childPath))
            {
                return GO.transform.TransformPoint(x, y, z);
            }
            var child = GO.transform.Find(childPath);
            // A missing child falls back to GO rather than failing, so the result is then relative
            // to GO and the return value does not show which transform was used.
            if (null == child)
            {
                return GO.transform.TransformPoint(x,y,z);
            }
            return child.TransformPoint(x, y, z);
        }

        public Vector3 InverseTransformPoint(string childPath, float x, float y, float z)
        {
            if (GO == null)
            {
                Debug.Log("模型异常");
                return Vector3.zero;
            }
            // Inverse of TransformPoint: a world point goes into the chosen transform's local
            // space, so with the child above, (2,1,0) maps back to (1,0,0); the same GO fallback
            // applies for an empty or missing path.
            if (string.IsNullOrEmpty(childPath))
            {
                return GO.transform.InverseTransformPoint(x, y, z);
            }
            var child = GO.transform.Find(childPath);
            if (null == child)
            {
                return GO.transform.InverseTransformPoint(x, y, z);
            }
            return child.InverseTransformPoint(x, y, z);
        }
    }
}
