/*
 * Checks that an object carrying a DontDestory component survives SceneManager.LoadScene while an
 * ordinary object is destroyed, once two frames have run after the load call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EngineTests
{
    [Fact]
    public void DontDestoryKeepsItsObjectAcrossASceneLoad()
    {
        TestEnv.Start();
        GameObject kept = new GameObject("Kept");
        kept.AddComponent<DontDestory>();
        GameObject lost = new GameObject("Lost");

        SceneManager.LoadScene("OnLine");
        TestEnv.Frames(2);

        Assert.Equal("OnLine", SceneManager.GetActiveScene().name);
        Assert.True(kept != null);
        Assert.True(lost == null);
        Assert.Same(kept, GameObject.Find("Kept"));
    }
}
