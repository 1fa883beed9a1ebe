/*
 * Every 5 seconds, replaces the object's UISpriteAnimation with a fresh non-looping one at 8
 * frames per second. WaitTimeGo starts at 5, so the first replacement happens on the first Update.
 */
using UnityEngine;

public class StopAnimation : MonoBehaviour {
    private UISpriteAnimation SpriteAnim;
    private float WaitTime = 5;
    private float WaitTimeGo = 5;
    void Update()
    {
        WaitTimeGo += Time.deltaTime;
        if (WaitTimeGo >= WaitTime)
        {
            Destroy(SpriteAnim);
            WaitTimeGo = 0;
            SpriteAnim = gameObject.AddComponent<UISpriteAnimation>();
            SpriteAnim.loop = false;
            SpriteAnim.framesPerSecond = 8;
        }
    }
}
