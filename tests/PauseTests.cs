using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PauseTests
{
	[Fact]
	public void PauseSavesTheTimeScaleAndUnPauseBringsItBack()
	{
		PlayerLoop.Reset();
		PauseController pause = new GameObject().AddComponent<PauseController>();
		Time.timeScale = 0.5f;

		pause.Pause();
		Assert.Equal(0f, Time.timeScale);
		pause.Pause();
		pause.UnPause();
		Assert.Equal(0.5f, Time.timeScale);
	}
}
