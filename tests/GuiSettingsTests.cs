/*
 * Tests GuiSettings and a few small components. It covers how ApplyTextDeformation moves label
 * vertices, the popup and tile slide positions, tile moves and their callbacks, ease choice by
 * platform, button styling, the blur post effect, sounds and star particles, FollowWorldTarget,
 * MaterialAnimation and SpellSetupAbstract. The vertex tests feed hand-made rows or glyph quads
 * through Deform and compare one coordinate at a time with Near. The scene tests first call
 * Settings, which resets the game and adds a main camera and a GuiSettings object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiSettingsTests
{
	/// <summary>
	/// The vertices are copied into a BetterList, ApplyTextDeformation changes that list in place
	/// between left and right, and the changed vertices are returned.
	/// </summary>
	private static Vector3[] Deform(UILabel.DeformationStyle style, float value, float left, float right, string text, params Vector3[] verts)
	{
		BetterList<Vector3> list = new BetterList<Vector3>();
		foreach (Vector3 v in verts)
		{
			list.Add(v);
		}
		GuiSettings.ApplyTextDeformation(list, left, right, style, value, text);
		return list.ToArray();
	}

	/// <summary>
	/// Only the first expected.Length vertices are checked, each within 0.01 on the chosen
	/// coordinate. For example, the Squeez check looks at two of the five.
	/// </summary>
	private static void Near(float[] expected, Vector3[] verts, Func<Vector3, float> coordinate)
	{
		for (int i = 0; i < expected.Length; i++)
		{
			Assert.InRange(coordinate(verts[i]), expected[i] - 0.01f, expected[i] + 0.01f);
		}
	}

	/// <summary>
	/// Each x gives one 2 by 2 quad centred on it, in the order bottom-left, bottom-right,
	/// top-right, top-left. The bottom corners sit at z 0 and the top corners at topZ.
	/// </summary>
	private static Vector3[] Glyphs(float topZ, params float[] xs)
	{
		return xs.SelectMany(x => new[] { new Vector3(x - 1f, -1f, 0f), new Vector3(x + 1f, -1f, 0f), new Vector3(x + 1f, 1f, topZ), new Vector3(x - 1f, 1f, topZ) }).ToArray();
	}

	/// <summary>
	/// This gives the angle of a glyph's bottom edge in degrees, 0 for an unturned quad.
	/// </summary>
	private static float Tilt(Vector3[] v, int glyph)
	{
		Vector3 d = v[glyph * 4 + 1] - v[glyph * 4];
		return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The camera must be named "Main Camera" before the GuiSettings is added on "UI Root".
	/// </summary>
	private static GuiSettings Settings()
	{
		TestGame.Reset();
		new GameObject("Main Camera").AddComponent<Camera>();
		return new GameObject("UI Root").AddComponent<GuiSettings>();
	}

	[Fact]
	public void VertexStylesOffsetByPositionAsDocumented()
	{
		Vector3[] row = { new Vector3(0f, 0f), new Vector3(25f, 0f), new Vector3(50f, 0f), new Vector3(75f, 0f), new Vector3(100f, 0f) };
		// With None the row comes back unchanged.
		Assert.Equal(row, Deform(UILabel.DeformationStyle.None, 10f, 0f, 100f, "", row));
		// Wave with value 10 over 0..100 gives 5·sin(2π·x/100). That is half the value as height,
		// with one full wave across the width.
		Near(new[] { 0f, 5f, 0f, -5f, 0f }, Deform(UILabel.DeformationStyle.Wave, 10f, 0f, 100f, "", row), v => v.y);
		// Sin gives 10·sin(π·x/100), a single hump of full height: at x 25 this is 10·sin(45°) =
		// 7.07.
		Near(new[] { 0f, 7.07f, 10f, 7.07f, 0f }, Deform(UILabel.DeformationStyle.Sin, 10f, 0f, 100f, "", row), v => v.y);
		// The same row shifted to -50..50 with matching left and right gives the same heights, so
		// position is measured from left.
		Near(new[] { 0f, 7.07f, 10f, 7.07f, 0f }, Deform(UILabel.DeformationStyle.Sin, 10f, -50f, 50f, "", row.Select(v => v - new Vector3(50f, 0f)).ToArray()), v => v.y);
		// At x 25 the height is 8.41, which is 10·sin(1 rad).
		Near(new[] { 0f, 8.41f }, Deform(UILabel.DeformationStyle.Squeez, 10f, 0f, 100f, "", row), v => v.y);
		// RadialPlain moves x by -10·cos(π·x/100), giving -10 at the left end, 0 in the middle and
		// +10 at the right. Together with the y check below, each vertex moves by 10 along a half
		// circle.
		Near(new[] { -10f, 17.93f, 50f, 82.07f, 110f }, Deform(UILabel.DeformationStyle.RadialPlain, 10f, 0f, 100f, "", row), v => v.x);
		Near(new[] { 0f, 7.07f, 10f, 7.07f, 0f }, Deform(UILabel.DeformationStyle.RadialPlain, 10f, 0f, 100f, "", row), v => v.y);
		// Vertical is a straight slope through the centre of left..right. With value 20 over a
		// width of 100, x 50 rises by 20·50/100 = 10.
		Near(new[] { -10f, 0f, 10f }, Deform(UILabel.DeformationStyle.Vertical, 20f, -50f, 50f, "", new Vector3(-50f, 0f), new Vector3(0f, 0f), new Vector3(50f, 0f)), v => v.y);
	}

	[Fact]
	public void GlyphStylesBendOntoTheArcAndTiltByTheText()
	{
		// Radial 30 bends the three glyphs onto an arc. Each glyph is turned to match, at 30, 0
		// and -30 degrees, and the glyph centres keep their x. The middle glyph ends 200·(1−cos
		// 30°) ≈ 26.8 above the ends, as on a circle of radius 200, where a half-chord of 100
		// spans 30°.
		Vector3[] arc = Deform(UILabel.DeformationStyle.Radial, 30f, 0f, 200f, "", Glyphs(0f, 0f, 100f, 200f));
		Assert.Equal(new[] { 30f, 0f, -30f }, new[] { Tilt(arc, 0), Tilt(arc, 1), Tilt(arc, 2) }, (a, b) => Math.Abs(a - b) < 0.01f);
		Vector3[] centres = { (arc[0] + arc[2]) / 2f, (arc[4] + arc[6]) / 2f, (arc[8] + arc[10]) / 2f };
		Near(new[] { 0f, 100f, 200f }, centres, v => v.x);
		Near(new[] { 0f, 200f * (1f - Mathf.Cos(Mathf.PI / 6f)), 0f }, centres, v => v.y);

		// RandomRotate on "A" turns the glyph by about 1.62 degrees. All four corners end at z 1,
		// between the input 0 and 2. The repeat call checks that the same text gives the same
		// result.
		Vector3[] tilted = Deform(UILabel.DeformationStyle.RandomRotate, 90f, 0f, 2f, "A", Glyphs(2f, 0f));
		Assert.InRange(Tilt(tilted, 0), 1.62f, 1.63f);
		Near(new[] { 1f, 1f, 1f, 1f }, tilted, v => v.z);
		Assert.Equal(tilted, Deform(UILabel.DeformationStyle.RandomRotate, 90f, 0f, 2f, "A", Glyphs(2f, 0f)));
	}

	[Fact]
	public void PopupsShowFromAboveAndTilesMoveLeft()
	{
		Settings();
		Assert.Equal(new[] { 0f, -1280f, 0f, 1280f, -2160f, 0f }, new[] { GuiSettings.GetShowHidePositionX(), GuiSettings.GetShowHidePositionY(), GuiSettings.ShowHidePositionCloseX(), GuiSettings.ShowHidePositionCloseY(), GuiSettings.GetPopupTilesXMovement(), GuiSettings.GetPopupTilesYMovement() });
		Assert.Equal(-3f * UIUtils.GetCameraWidth(), GuiSettings.GetPopupTilesXMovement(true));
		Transform popup = new GameObject("Popup").transform;
		// The expected (-10, 1260) is the close position (0, 1280) minus the given (10, 20).
		GuiSettings.SetStartPosition(popup, null, new Vector3(10f, 20f, 0f));
		Assert.Equal(new Vector3(-10f, 1260f, 0f), popup.localPosition);
	}

	[Fact]
	public void TilesMoveWithTheirCallbacksAndTheRowSoundsOnce()
	{
		Settings().openPopupSound = new AudioClip();
		GameObject first = new GameObject("Tile0");
		GameObject second = new GameObject("Tile1");
		first.transform.localPosition = second.transform.localPosition = new Vector3(100f, 0f, 5f);
		int done = 0;
		int redone = 0;
		// Three callbacks count into done and one into redone; the second tile's move is restarted
		// after one frame with index 2.
		GuiSettings.StartTilesMove(first, 0, false, () => done++);
		GuiSettings.StartTilesMove(second, 1, false, () => done++);
		PlayerLoop.Frame();
		GuiSettings.StartTilesMove(second, 2, false, () => redone++);
		PlayerLoop.Run(0.5f);
		GuiSettings.StartTilesMove(first, 0, false, () => done++);
		PlayerLoop.Run(0.5f);
		// After a second, the first tile, at index 0, is at x 0, and the second is at 2 × -2160 =
		// -4320. Each keeps its z of 5. done ends at 2, not 3, and redone at 1. The open sound
		// played once for the whole row.
		Assert.Equal(new Vector3(0f, 0f, 5f), first.transform.localPosition);
		Assert.Equal(new Vector3(-4320f, 0f, 5f), second.transform.localPosition);
		Assert.Equal(new[] { 2, 1 }, new[] { done, redone });
		Assert.Single(AudioSource.played);
		TestGame.NoErrors();
	}

	[Fact]
	public void BubblingEaseDropsTheCurveExceptOnFlash()
	{
		TweenScale tween = new GameObject("Tween").AddComponent<TweenScale>();
		// Application.platform is set directly. On Flash the tween keeps an animation curve. On
		// Android it takes the method itself and has no curve.
		Application.platform = RuntimePlatform.FlashPlayer;
		GuiSettings.SetEaseMethod(tween, UITweener.Method.BubblingOut);
		Assert.NotNull(tween.animationCurve);
		Application.platform = RuntimePlatform.Android;
		GuiSettings.SetEaseMethod(tween, UITweener.Method.BubblingIn);
		Assert.Equal(UITweener.Method.BubblingIn, tween.method);
		Assert.Null(tween.animationCurve);
	}

	/// <summary>
	/// This builds a 300 by 10 sprite with the default atlas and the given number of child labels,
	/// then styles it.
	/// </summary>
	private static UISprite Button(string spriteName, int labels)
	{
		UISprite sprite = new GameObject(spriteName).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.atlas = GuiSettings.GetDefaultAtlas();
		sprite.width = 300;
		sprite.height = 10;
		for (int i = 0; i < labels; i++)
		{
			new GameObject("Label").AddComponent<UILabel>().transform.parent = sprite.transform;
		}
		GuiSettings.GetInstance().SetButtonDesign(sprite);
		return sprite;
	}

	/// <summary>
	/// Whatever the action writes to Console.Out is collected, and the console is set back
	/// afterwards.
	/// </summary>
	private static string Logged(Action action)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		action();
		Console.SetOut(console);
		return log.ToString();
	}

	[Fact]
	public void ButtonDesignStylesTheLabelBySpriteNameAndGrowsTheSprite()
	{
		GuiSettings settings = Settings();
		settings.atlasForChildren = new GameObject("Atlas").AddComponent<UIAtlas>();
		settings.atlasForChildren.spriteList.AddRange(new[] { "button", "button-red", "button-close", "plain" }.Select(n => new UISpriteData { name = n, width = 200, height = 80 }));
		settings.ButtonDesign = new GameObject("ButtonDesign").AddComponent<UILabel>();
		settings.ButtonDesign.fontSize = 40;
		// The anchors take the Rect's fields as x to left, y to right, width to bottom and height
		// to top. The first label gets font size 40 and is anchored to its sprite with these
		// offsets. The sprite keeps width 300, while its height goes from 10 to the atlas sprite's
		// 80.
		settings.ButtonAnchors = new Rect(10f, -10f, 5f, -5f);
		settings.ButtonRedDesign = new GameObject("ButtonRedDesign").AddComponent<UILabel>();
		settings.ButtonRedDesign.fontSize = 30;
		UISprite lone = Button("button", 1);
		UILabel label = lone.GetComponentInChildren<UILabel>();
		Assert.Equal(new[] { 40, 300, 80 }, new[] { label.fontSize, lone.width, lone.height });
		Assert.Same(lone.transform, label.leftAnchor.target);
		Assert.Equal(new[] { 10f, 5f, -10f, -5f, 1f }, new[] { label.leftAnchor.absolute, label.bottomAnchor.absolute, label.rightAnchor.absolute, label.topAnchor.absolute, label.topAnchor.relative });
		// A red button uses ButtonRedDesign's size 30. With two labels, the first is left
		// unanchored.
		UILabel redLabel = Button("button-red", 2).GetComponentInChildren<UILabel>();
		Assert.Equal(30, redLabel.fontSize);
		Assert.Null(redLabel.leftAnchor.target);

		// A sprite without labels logs "No label found", except for a button-close sprite or a
		// sprite on an ExitButton.
		Assert.Contains("No label found", Logged(() => Button("plain", 0)));
		Assert.DoesNotContain("No label found", Logged(() => Button("button-close", 0)));
		Assert.DoesNotContain("No label found", Logged(() => settings.SetButtonDesign(new GameObject("Exit").AddComponent<ExitButton>().gameObject.AddComponent<UISprite>())));
	}

	[Fact]
	public void PostEffectBlursTheMainCameraAndFadesAway()
	{
		GuiSettings settings = Settings();
		settings.postEffectShader = Shader.Find("Hidden/Blur");
		settings.postEffectStrength = 6f;
		// Passing the old blur gives a new one, and the old one is destroyed within 0.3 seconds.
		// The new blur sits on the main camera with the set shader, and postEffectStrength as its
		// blurSize.
		Blur old = GuiSettings.AddPostEffect(null) as Blur;
		Blur blur = GuiSettings.AddPostEffect(old) as Blur;
		PlayerLoop.Run(0.3f);
		Assert.True(old == null);
		Assert.Same(Camera.main.GetComponent<Blur>(), blur);
		Assert.Equal(new object[] { settings.postEffectShader, 6f }, new object[] { blur.blurShader, blur.blurSize });
		// Within 0.3 seconds of removal the blur is gone and no BlurRemover object is left.
		GuiSettings.RemovePostEffect(blur);
		PlayerLoop.Run(0.3f);
		Assert.True(blur == null);
		Assert.Null(GameObject.Find("BlurRemover"));
		// Without a shader, no effect is added.
		settings.postEffectShader = null;
		Assert.Null(GuiSettings.AddPostEffect(null));
		TestGame.NoErrors();
	}

	[Fact]
	public void SoundsPlayTheirClipsAndStarsSpawnUnderTheIcon()
	{
		GuiSettings settings = Settings();
		AudioClip[] clips = { settings.openPopupSound = new AudioClip(), settings.closePopupSound = new AudioClip(), settings.Star4ReceivedGameplay = new AudioClip(), settings.Star4ReceivedUI = new AudioClip(), settings.starReceivedSound = new AudioClip() };
		// Each Play call plays its own clip once, in call order. SpawnStarParticles adds the
		// fifth, starReceivedSound, and emits 30 particles from a copy under the icon.
		GuiSettings.PlayOpenPopupSound();
		GuiSettings.PlayClosePopupSound();
		GuiSettings.PlayStar4ReceivedSoundGameplay();
		GuiSettings.PlayStar4ReceivedSoundUI();
		settings.starParticles = new GameObject("Stars").AddComponent<ParticleSystem>();
		GameObject icon = new GameObject("Icon");
		GuiSettings.SpawnStarParticles(icon);
		Assert.Equal(clips, AudioSource.played);
		Assert.Equal(30, icon.GetComponentInChildren<ParticleSystem>().emitted);
	}

	[Fact]
	public void FollowerTracksItsTargetThroughBothCamerasAndHidesWithIt()
	{
		TestGame.Start();
		// With this GUI camera, each target coordinate comes out doubled: (1, 0.5) gives (2, 1),
		// and later (-1, 0) gives (-2, 0).
		Camera guiCamera = new GameObject("GuiCamera").AddComponent<Camera>();
		guiCamera.orthographicSize = 2f;
		UnityEngine.Object.FindObjectOfType<GuiBase>().guiCamera = guiCamera;
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(1f, 0.5f, 0f);
		FollowWorldTarget follower = new GameObject("Follower").AddComponent<FollowWorldTarget>();
		follower.target = target.transform;
		GameObject icon = new GameObject("Icon");
		icon.transform.parent = follower.transform;
		PlayerLoop.Frame();
		Assert.Equal(new Vector3(2f, 1f, 0f), follower.transform.position);
		// When the target is inactive, the follower's child is inactive within a frame, and it
		// comes back with the target.
		target.SetActive(false);
		PlayerLoop.Frame();
		Assert.False(icon.activeInHierarchy);
		target.SetActive(true);
		target.transform.position = new Vector3(-1f, 0f, 0f);
		PlayerLoop.Frame();
		Assert.True(icon.activeInHierarchy);
		Assert.Equal(new Vector3(-2f, 0f, 0f), follower.transform.position);
		TestGame.NoErrors();
	}

	[Fact]
	public void SmallComponentsDoTheirOneJob()
	{
		TestGame.Reset();
		MaterialAnimation wave = new GameObject("Water").AddComponent<MaterialAnimation>();
		wave.material = new Material(Shader.Find("Water"));
		wave.material.SetVector("_WaveAndDistance", new Vector4(1f, 0f, 3f, 4f));
		// With timeScale 0, the wave's y still follows real time, at 10 per second. Its x, z and w
		// are kept.
		Time.timeScale = 0f;
		PlayerLoop.Run(0.5f);
		Assert.Equal(new Vector4(1f, Time.realtimeSinceStartup * 10f, 3f, 4f), wave.material.GetVector("_WaveAndDistance"));

		SpellSetupAbstract spells = new SpellSetupAbstract();
		// A known spell gives its start level, here 3. An unknown spell logs "Error: No spell" and
		// gives 0. An unknown campaign also gives 0. With nothing set up, there are no initial
		// boosters.
		spells.AvailableSpells = new DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>>();
		spells.AvailableSpells[Campaign.Forest] = new DictionaryFixed<SpellKind, int> { { SpellKind.Hammer, 3 } };
		Assert.Equal(3, spells.GetStartLevel(Campaign.Forest, SpellKind.Hammer));
		Assert.Contains("Error: No spell", Logged(() => Assert.Equal(0, spells.GetStartLevel(Campaign.Forest, SpellKind.Shuffle))));
		Assert.Equal(0, spells.GetStartLevel(Campaign.Desert, SpellKind.Hammer));
		Assert.Empty(spells.GetInitialBoosters());
	}
}
