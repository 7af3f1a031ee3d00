using UnityEngine;
using Xunit;

// The engine's value types and the few value-holding parts whose rules the jobs rest on.
[Collection("Engine")]
public class ValuesTests
{
	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 1e-3f, expected + 1e-3f); }

	static void Near(Vector3 expected, Vector3 actual)
	{
		Near(expected.x, actual.x); Near(expected.y, actual.y); Near(expected.z, actual.z);
	}

	[Fact]
	public void EulerAnglesRoundTripAndRotateVectors()
	{
		Near(new Vector3(10f, 20f, 30f), Quaternion.Euler(10f, 20f, 30f).eulerAngles);
		// Negative angles come back in 0..360.
		Near(new Vector3(0f, 0f, 330f), Quaternion.Euler(0f, 0f, -30f).eulerAngles);
		// Straight down: z folds into y, the rotation stays the same.
		Quaternion down = Quaternion.Euler(90f, 40f, 0f);
		Near(down * Vector3.right, Quaternion.Euler(down.eulerAngles) * Vector3.right);

		Near(Vector3.up, Quaternion.Euler(0f, 0f, 90f) * Vector3.right);
		Near(new Vector3(0f, 0f, -1f), Quaternion.Euler(0f, 90f, 0f) * Vector3.right);
		// Unity's order: z first, then x, then y.
		Quaternion q = Quaternion.Euler(90f, 90f, 0f) * Quaternion.Euler(0f, 0f, 90f);
		Near(q * Vector3.forward, Quaternion.Euler(90f, 90f, 90f) * Vector3.forward);
		Near(Vector3.right, Quaternion.Inverse(q) * (q * Vector3.right));
	}

	[Fact]
	public void MathfEdgeRules()
	{
		Near(2f, Mathf.Lerp(0f, 2f, 3f));
		Near(0f, Mathf.Lerp(0f, 2f, -1f));
		Near(0.25f, Mathf.Repeat(1.25f, 1f));
		Near(0.75f, Mathf.Repeat(-0.25f, 1f));
		Near(0f, Mathf.Repeat(1f, 1f));
		Near(-0.6f, Mathf.SmoothStep(-0.6f, 0.29f, -1f));
		Near(0.5f, Mathf.SmoothStep(0f, 1f, 0.5f));
		Assert.Equal(-2, Mathf.FloorToInt(-1.5f));
		Assert.Equal(2, Mathf.CeilToInt(1.01f));
		Near(2f, Mathf.Round(2.5f));

		// SmoothDamp closes in without passing the target.
		float v = 0f, x = 0f;
		for (int i = 0; i < 120; i++)
		{
			x = Mathf.SmoothDamp(x, 10f, ref v, 0.5f, float.PositiveInfinity, 1f / 60f);
			Assert.True(x <= 10f);
		}
		Assert.InRange(x, 9.5f, 10f);
	}

	[Fact]
	public void RandomRangeIntExcludesMax()
	{
		bool sawMin = false;
		for (int i = 0; i < 2000; i++)
		{
			int n = Random.Range(-2, 2);
			Assert.InRange(n, -2, 1);
			sawMin |= n == -2;
			Assert.InRange(Random.Range(0.2f, 0.5f), 0.2f, 0.5f);
			Assert.True(Random.insideUnitCircle.magnitude <= 1f);
		}
		Assert.True(sawMin);
		Assert.Equal(3, Random.Range(3, 3));
	}

	[Fact]
	public void ColorsAndVectorsConvert()
	{
		Color c = new Color32(0xa6, 0, 255, 255);
		Near(166f / 255f, c.r);
		Color32 back = c;
		Assert.Equal(166, back.r);
		Color32 clamped = new Color(2f, -1f, 0.5f, 1f);
		Assert.Equal(255, clamped.r); Assert.Equal(0, clamped.g); Assert.Equal(128, clamped.b);
		Vector3 v = new Vector2(1f, 2f);
		Assert.Equal(0f, v.z);
		Assert.True(new Vector2(3f, 4f) == new Vector2(3f, 4.000001f));
		Near(5f, Vector2.Distance(Vector2.zero, new Vector2(3f, 4f)));
	}

	[Fact]
	public void AudioPlaysForItsClipLengthAndMainCameraIsTagged()
	{
		EngineHost.Reset();
		GameObject go = new GameObject("sound");
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = new AudioClip();
		s.Play();
		Assert.True(s.isPlaying);
		EngineHost.Run(0.5f);
		Assert.True(s.isPlaying);
		Assert.InRange(s.time, 0.45f, 0.55f);
		EngineHost.Run(0.6f);
		Assert.False(s.isPlaying);
		s.loop = true;
		s.Play();
		EngineHost.Run(2.5f);
		Assert.True(s.isPlaying);
		s.Stop();
		Assert.False(s.isPlaying);

		Assert.Null(Camera.main);
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		Camera c = cam.AddComponent<Camera>();
		Assert.Same(c, Camera.main);
		cam.SetActive(false);
		Assert.Null(Camera.main);
	}
}
