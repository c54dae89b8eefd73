using UnityEngine;

/// <summary>
/// Tutorial target
/// </summary>
public class TutorialTarget : MonoBehaviour
{ // TO SHOOT A TARGET


    void OnCollisionEnter(Collision c)
    {
        // Matches only an object named exactly "Ball". The cast assumes the current level
        // controller is LevelControllerTutorial.
        if (c.collider.gameObject.name == "Ball") // IF THE BALL IS SHOT
        {
            (LevelController.instance as LevelControllerTutorial).TargetHit(); // INVOKE A TARGET HIT FUNCITON, TELL THAT A BALL IS SHOT
        }
    }



}
