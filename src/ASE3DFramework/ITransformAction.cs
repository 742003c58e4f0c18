/*
 * Contract for reading and changing transforms and visibility, both for an object and for its
 * children, which are addressed by path strings relative to it. Child getters and setters take
 * isLocal to choose between parent-relative and world space, and it defaults to parent-relative.
 */
using AgentSystem;
using System;
using UnityEngine;
using ASETool;

namespace ASE3dFramework
{
    public interface ITransformAction : ISRBindEntity
    {
        Vector3 GetPosition();
        Vector3 GetLocalPosition();
        void SetLocalPosition(float x, float y, float z);
        void SetPosition(float x, float y, float z);
        Quaternion GetRotation();
        void SetRotation(float x, float y, float z, float w);
        void SetEulerAngles(float x, float y, float z);
        Vector3 GetEulerAngles();
        Vector3 GetScale();
        void SetScale(float x, float y, float z);
        void LookAt(Vector3 pos, float time);
        void ChangeScale(Vector3 scale);
        void Show();
        void ShowChild(string path);
        void Hide();
        void HideChild(string path);
        void Enable(bool bl);
        void SetChildPosition(string path, Vector3 pos, bool isLocal = true);
        Vector3 GetChildPosition(string path, bool isLocal = true);
        void SetChildEulerAngles(string path, Vector3 angles, bool isLocal = true);
        Vector3 GetChildEulerAngles(string path, bool isLocal = true);
        void RotateAround(Vector3 point, Vector3 axis, float angle);
        /// <summary>
        /// lastAngle and angle are cumulative angles in degrees; the turn applied is their
        /// difference, and tweenCB runs on each tween step.
        /// </summary>
        void RotateChildAround(string path, Vector3 point, Vector3 axis,float lastAngle, float angle, bool tween, Action tweenCB = null);
        void SetChildLookAt(string path, Vector3 point);
        Vector3 GetUp();
        void SetChildScale(string path, Vector3 scale);
        double GetEngularWithWorldY(Vector3 direction);
        /// <summary>
        /// dir is a DirectionType value passed as an int.
        /// </summary>
        Vector3 GetChildDirection(string path, int dir);
        double GetEngularWithHorizontalPanel();

        void SetChildRotation(string path, float x, float y, float z, float w, bool isLocal = true);

        Vector3 TransformPoint(string childPath, float x, float y, float z);
        Vector3 InverseTransformPoint(string childPath, float x, float y, float z);
    }
}
