/*
 * Static helpers read the single pointer as a 2D touch. They give its world position, its phase
 * for each frame, clicks on a collider, and the button sound.
 */
using UnityEngine;

public class Utility
{
    static int phaseFrame = -1;
    static Vector3 framePosition;
    static Vector3 lastFramePosition;

    public static bool isTouched()
    {
        return Input.GetMouseButton(0) || Input.GetMouseButtonUp(0);
    }

    public static Vector2 getPositionVector2()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    // On a phone Unity gives the first touch as the mouse, so the mouse is read whatever the index.
    public static TouchPhase getTouched_Phase2D(int index)
    {
        // Sampled once per frame, so calls in one frame compare the same pair: (10,5) then (12,5)
        // gives Moved.
        if (phaseFrame != Time.frameCount)
        {
            phaseFrame = Time.frameCount;
            lastFramePosition = framePosition;
            framePosition = Input.mousePosition;
        }
        // A press or release outranks movement.
        if (Input.GetMouseButtonDown(0))
            return TouchPhase.Began;
        if (Input.GetMouseButtonUp(0))
            return TouchPhase.Ended;
        if (framePosition.x != lastFramePosition.x || framePosition.y != lastFramePosition.y)
            return TouchPhase.Moved;
        return TouchPhase.Stationary;
    }

    public static bool isClicked_2D(Collider2D collider)
    {
        // Any collider under the point counts, not just the topmost.
        return Input.GetMouseButtonDown(0) && System.Array.IndexOf(Physics2D.OverlapPointAll(getPositionVector2()), collider) >= 0;
    }

    // The button click.
    public static void SoundPollInitCall()
    {
        // With music on, SoundPoll must be active for Find to return it.
        if (AppController.isMusic)
            GameObject.Find("SoundPoll").GetComponent<AudioSource>().Play();
    }
}
