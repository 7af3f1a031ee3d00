using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

// The player loop the jobs rest on: message order, coroutines, Invoke, Destroy, Instantiate, triggers, Animator, PlayerPrefs, scenes.
[Collection("Engine")]
public class EngineTests
{
	public static readonly List<string> log = new List<string>();

	class Recorder : MonoBehaviour
	{
		public int updates, fixedUpdates;
		void Awake() { log.Add("Awake"); }
		void OnEnable() { log.Add("OnEnable"); }
		void Start() { log.Add("Start"); }
		void FixedUpdate() { fixedUpdates++; }
		void Update() { if (updates++ == 0) log.Add("Update"); }
		void LateUpdate() { if (updates == 1) log.Add("LateUpdate"); }
		void OnDisable() { log.Add("OnDisable"); }
		void OnDestroy() { log.Add("OnDestroy"); }
	}

	class Thrower : MonoBehaviour
	{
		void Update() { throw new InvalidOperationException("boom"); }
	}

	class Routines : MonoBehaviour
	{
		public Coroutine stoppable;
		public bool watchLate;
		public float t0;
		public IEnumerator Wait(float s) { yield return new WaitForSeconds(s); log.Add("waited " + s + " at " + (Time.time - t0).ToString("0.0")); }
		IEnumerator Inner() { yield return null; log.Add("inner"); }
		public IEnumerator Outer()
		{
			yield return StartCoroutine(Inner());
			log.Add("after started");
			yield return Inner();
			log.Add("after nested");
			yield return new WaitForEndOfFrame();
			log.Add("end of frame " + Time.frameCount);
		}
		void LateUpdate() { if (watchLate && Time.frameCount == 2) log.Add("late " + Time.frameCount); }
		void Delayed() { log.Add("invoked at " + (Time.time - t0).ToString("0.0")); }
	}

	class Holder : MonoBehaviour
	{
		public Transform child;
		public GameObject outside;
		public List<GameObject> parts = new List<GameObject>();
		public Holder[] selves;
		void Awake() { log.Add("Awake " + name); }
	}

	class Hit : MonoBehaviour
	{
		public int hits;
		void OnTriggerEnter2D(Collider2D other) { hits++; }
	}

	static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void LoopRunsMessagesInUnityOrderAndSurvivesFaults()
	{
		EngineHost.Reset(); log.Clear();
		Make<Thrower>("bad");
		Recorder r = Make<Recorder>("r");
		Assert.Equal(new[] { "Awake", "OnEnable" }, log);
		EngineHost.Frame();
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, log);
		EngineHost.Run(1f);
		Assert.InRange(r.fixedUpdates, 49, 51);
		Time.timeScale = 0.5f;
		int before = r.fixedUpdates;
		EngineHost.Run(1f);
		Assert.InRange(r.fixedUpdates - before, 24, 26);

		log.Clear();
		r.gameObject.SetActive(false);
		int updates = r.updates;
		EngineHost.Frame();
		Assert.Equal(updates, r.updates);
		r.gameObject.SetActive(true);
		Assert.Equal(new[] { "OnDisable", "OnEnable" }, log);

		log.Clear();
		Object.Destroy(r.gameObject);
		Assert.False(r == null);
		EngineHost.Frame();
		Assert.True(r == null);
		Assert.True(r.gameObject == null);
		Assert.Equal(new[] { "OnDisable", "OnDestroy" }, log);

		// Delays run in scaled time (timeScale is still 0.5).
		GameObject later = new GameObject("later");
		Object.Destroy(later, 0.5f);
		EngineHost.Run(0.9f);
		Assert.False(later == null);
		EngineHost.Run(0.2f);
		Assert.True(later == null);
		Assert.DoesNotContain(later, EngineHost.AllObjects);
	}

	[Fact]
	public void CoroutinesWaitInScaledTimeAndNest()
	{
		EngineHost.Reset(); log.Clear();
		Routines r = Make<Routines>("r");
		Time.timeScale = 0.5f;
		r.StartCoroutine(r.Wait(1f));
		EngineHost.Run(1.9f);
		Assert.Empty(log);
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { "waited 1 at 1.0" }, log);

		EngineHost.Reset(); log.Clear();
		r = Make<Routines>("r");
		r.watchLate = true;
		r.StartCoroutine(r.Outer());
		EngineHost.Frame();
		EngineHost.Frame();
		EngineHost.Frame();
		Assert.Equal(new[] { "inner", "after started", "inner", "after nested", "late 2", "end of frame 2" }, log);

		log.Clear();
		r.t0 = Time.time;
		r.StartCoroutine("Wait", 0.1f);
		r.stoppable = r.StartCoroutine(r.Wait(0.2f));
		r.StopCoroutine(r.stoppable);
		r.Invoke("Delayed", 0.5f);
		EngineHost.Run(1f);
		Assert.Equal(new[] { "waited 0.1 at 0.1", "invoked at 0.5" }, log);

		// A deactivated object's coroutines end.
		log.Clear();
		r.StartCoroutine(r.Wait(0.1f));
		r.gameObject.SetActive(false);
		r.gameObject.SetActive(true);
		EngineHost.Run(0.5f);
		Assert.Empty(log);
	}

	[Fact]
	public void InstantiateClonesHierarchyAndRemapsInnerReferences()
	{
		EngineHost.Reset(); log.Clear();
		GameObject outside = new GameObject("outside");
		GameObject prefab = new GameObject("enemy");
		prefab.transform.SetParent(EngineHost.PrefabHolder, false);
		GameObject body = new GameObject("body");
		body.transform.SetParent(prefab.transform, false);
		body.transform.localPosition = new Vector3(1f, 0f, 0f);
		Holder h = prefab.AddComponent<Holder>();
		h.child = body.transform; h.outside = outside; h.parts.Add(body); h.selves = new[] { h };
		Assert.Empty(log);

		GameObject clone = (GameObject)Object.Instantiate(prefab, new Vector3(10f, 5f, 0f), Quaternion.identity);
		Holder c = clone.GetComponent<Holder>();
		Assert.Equal(new[] { "Awake enemy(Clone)" }, log);
		Assert.Equal("enemy(Clone)", clone.name);
		Assert.Null(clone.transform.parent);
		Assert.True(clone.activeInHierarchy);
		Assert.Same(clone.transform.Find("body"), c.child);
		Assert.NotSame(h.child, c.child);
		Assert.Same(c.child.gameObject, c.parts[0]);
		Assert.NotSame(h.parts, c.parts);
		Assert.Same(c, c.selves[0]);
		Assert.Same(outside, c.outside);
		Assert.Equal(new Vector3(11f, 5f, 0f), c.child.position);

		// World position stays when parenting under a moved, scaled parent.
		outside.transform.position = new Vector3(2f, 0f, 0f);
		outside.transform.localScale = new Vector3(2f, 2f, 1f);
		clone.transform.SetParent(outside.transform);
		Assert.Equal(new Vector3(10f, 5f, 0f), clone.transform.position);
		Assert.Equal(new Vector3(4f, 2.5f, 0f), clone.transform.localPosition);
		Object.DestroyImmediate(outside);
		Assert.True(c == null);
	}

	[Fact]
	public void TriggerEntersOncePerOverlapAndAnimatorPasses()
	{
		EngineHost.Reset();
		Hit a = Make<Hit>("a"), b = Make<Hit>("b");
		a.gameObject.AddComponent<BoxCollider2D>();
		b.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
		b.transform.position = new Vector3(5f, 0f, 0f);
		EngineHost.Run(0.5f);
		Assert.Equal(0, a.hits);
		b.transform.position = new Vector3(1.4f, 0f, 0f);
		EngineHost.Run(0.5f);
		Assert.Equal(1, a.hits);
		Assert.Equal(1, b.hits);
		b.transform.position = new Vector3(5f, 0f, 0f);
		EngineHost.Frame(); EngineHost.Frame();
		b.transform.position = new Vector3(0f, 1.4f, 0f);
		b.GetComponent<BoxCollider2D>().enabled = false;
		EngineHost.Run(0.2f);
		Assert.Equal(1, a.hits);
		b.GetComponent<BoxCollider2D>().enabled = true;
		EngineHost.Run(0.2f);
		Assert.Equal(2, a.hits);

		Animator anim = new GameObject("soldier").AddComponent<Animator>();
		anim.nextStates["hit"] = "run";
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("idle"));
		anim.SetTrigger("hit");
		anim.speed = 2f;
		EngineHost.Run(0.4f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("hit"));
		EngineHost.Run(0.2f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("run"));
		EngineHost.Run(0.6f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("end"));
	}

	[Fact]
	public void PlayerPrefsSurviveReloadFromFile()
	{
		string file = Path.Combine(Path.GetTempPath(), "enginetests-" + Guid.NewGuid() + ".prefs");
		string saved = EngineHost.prefsFile;
		try
		{
			EngineHost.prefsFile = file;
			EngineHost.Reset();
			PlayerPrefs.SetInt("gold", 1500);
			PlayerPrefs.SetFloat("best", 12.5f);
			PlayerPrefs.SetString("name\tx", "a\nb\\c");
			PlayerPrefs.SetInt("gone", 1);
			PlayerPrefs.DeleteKey("gone");
			EngineHost.Reset();
			Assert.Equal(1500, PlayerPrefs.GetInt("gold"));
			Assert.Equal(12.5f, PlayerPrefs.GetFloat("best"));
			Assert.Equal(0, PlayerPrefs.GetInt("best"));
			Assert.Equal("a\nb\\c", PlayerPrefs.GetString("name\tx"));
			Assert.False(PlayerPrefs.HasKey("gone"));
			Assert.Equal(7, PlayerPrefs.GetInt("gone", 7));
		}
		finally
		{
			EngineHost.prefsFile = saved;
			File.Delete(file);
			EngineHost.Reset();
		}
	}

	[Fact]
	public void LoadLevelAsyncBuildsSceneKeepingDontDestroyOnLoad()
	{
		EngineHost.Reset(); log.Clear();
		Func<string, bool> saved = EngineHost.sceneBuilder;
		try
		{
			EngineHost.sceneBuilder = name =>
			{
				if (name != "stage0") return false;
				new GameObject("in " + name).AddComponent<Recorder>();
				Assert.Empty(log);
				return true;
			};
			GameObject kept = new GameObject("kept"), gone = new GameObject("gone");
			Object.DontDestroyOnLoad(kept);
			AsyncOperation op = Application.LoadLevelAsync("stage0");
			Assert.False(op.isDone);
			EngineHost.Frame();
			Assert.True(op.isDone);
			Assert.Equal("stage0", EngineHost.currentScene);
			Assert.True(gone == null);
			Assert.False(kept == null);
			Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, log);
			Assert.NotNull(GameObject.Find("in stage0"));
		}
		finally { EngineHost.sceneBuilder = saved; }
	}
}
