/*
 * Applies the frame-rate target set in the inspector once, when the object starts.
 */
using UnityEngine;
public class SetFPS : MonoBehaviour {
public int fpsTarget;
   void Start() {
       Application.targetFrameRate = fpsTarget;
   }
}
