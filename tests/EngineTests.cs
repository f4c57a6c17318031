/*
 * Checks three engine behaviours that the game tests depend on, each test starting a fresh player
 * at Startup. A coroutine runs at once up to its first yield, then resumes on a later frame or
 * after waited time. A destroyed object still compares non-null until a frame has passed. Loading
 * a scene drops the objects of the old one.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class EngineTests
{
    class Steps : MonoBehaviour
    {
        public int step;
        /// <summary>
        /// The step field records how far the coroutine has got: 1 before the first yield, 2 after
        /// one frame, 3 after one second of game time.
        /// </summary>
        public IEnumerator Run() { step = 1; yield return null; step = 2; yield return new WaitForSeconds(1); step = 3; }
    }

    [Fact]
    public void CoroutineRunsToItsFirstYieldAtOnceThenResumesOnLaterFrames()
    {
        Player p = GameRun.Start("Startup");
        Steps s = new GameObject("steps").AddComponent<Steps>();
        s.StartCoroutine(s.Run());
        Assert.Equal(1, s.step);
        Engine.Frame();
        Assert.Equal(2, s.step);
        // Waiting 1.2 seconds passes the one-second wait, so the last step has run.
        p.Wait(1.2f);
        Assert.Equal(3, s.step);
    }

    [Fact]
    public void DestroyedObjectEqualsNullAfterTheFrame()
    {
        GameRun.Start("Startup");
        GameObject go = new GameObject("gone");
        Object.Destroy(go);
        // Destroy takes effect only at the end of the frame, so the object still compares non-null
        // here.
        Assert.True(go != null);
        Engine.Frame();
        Assert.True(go == null);
        Assert.False(go);
    }

    [Fact]
    public void SceneLoadReplacesTheScenesObjects()
    {
        Player p = GameRun.Start("Startup");
        GameObject old = GameObject.Find("Canvas/Old");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Startup");
        p.Wait(0.1f);
        Assert.True(old == null);
        Assert.Equal("Startup", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Main Camera").GetComponent<FirstStart>());
    }
}
