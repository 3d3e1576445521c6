/*
 * Turns the object each frame so it faces the same way as the scene camera, like a billboard.
 * Awake stores the first camera found. Update aims the object along the camera's view and takes
 * its up vector from the chosen axis rotated by the camera.
 */
using UnityEngine;
 
public class CameraFacing : MonoBehaviour
{
       private Camera referenceCamera;
       public Door door;
       public bool reverseFace = true;
       public enum Axis { up, down, left, right, forward, back };
       public Axis axis; 

       /// <summary>
       /// Maps the enum to a unit vector. Axis.up and any unmatched value fall through to
       /// Vector3.up.
       /// </summary>
       public Vector3 GetAxis(Axis refAxis)
       {
              switch (refAxis)
              {
                     case Axis.down:
                           return Vector3.down;
                     case Axis.forward:
                           return Vector3.forward;
                     case Axis.back:
                           return Vector3.back;
                     case Axis.left:
                           return Vector3.left;
                     case Axis.right:
                           return Vector3.right;
              }
              return Vector3.up;
       }
 
       void Awake ()
       {
              // if the referenceCamera isn't set (likely) then we can grab the current camera and use that
              if (referenceCamera == null)
              {
                     referenceCamera = FindObjectOfType<Camera>().camera;  
              }
       }
       
       void Update ()
       {
              // A target one unit along the camera's forward makes the object's forward match the
              // camera's. With reverseFace false, the target is one unit along the camera's back,
              // so the object turns to face the camera.
              Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
              Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
              transform.LookAt(targetPos, targetOrientation); 
       }
}
