/*
 * A scene-wide settings component that supplies popup tweening, sound cues, button label styling,
 * text mesh deformations and a camera blur effect to the rest of the UI. One instance registers
 * itself in Awake and clears that registration in OnDestroy. Nearly every static helper reaches
 * its data through GetInstance and returns null or false, or does nothing, when no instance
 * exists. Popups are placed with SetStartPosition and slid in with StartPopupMovement, while tile
 * popups step sideways through StartTilesMove. Blur is added with AddPostEffect and faded out by
 * passing the returned object to RemovePostEffect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuiSettings : MonoBehaviour
{
#region Constants

	/// <summary>
	/// These pivots feed NGUIMath.GetPivotOffset in the show/hide and tile movement math, so
	/// changing one changes the direction popups enter, leave or step.
	/// </summary>
	public const UIWidget.Pivot TilesPopupPivot = UIWidget.Pivot.Left;
	public const UIWidget.Pivot ShowPopupPivot = UIWidget.Pivot.Top;
	public const UIWidget.Pivot ClosePopupPivot = UIWidget.Pivot.Top;

	/// <summary>
	/// The bubbling methods also make SetEaseMethod drop the tween's animation curve.
	/// </summary>
	public const UITweener.Method OpenMethod = UITweener.Method.BubblingIn;
	public const UITweener.Method CloseMethod = UITweener.Method.BubblingOut;
	public const UITweener.Method SideOpenMethod = UITweener.Method.EaseOut;
	public const UITweener.Method SideCloseMethod = UITweener.Method.EaseOut;

	/// <summary>
	/// Duration in seconds of every popup position tween started by StartPopupMovement.
	/// </summary>
	public const float ShowHideTime = 0.3f;

#endregion

	public bool BackgroundAlphaAnimation;
	public PreloadScreen preloadScreenPrefab;
	public UIProgressBar smallProgressBarPrefab;
	public bool EnablePopupTiles;
	public ParticleSystem starParticles;
	public Shader postEffectShader;
	/// <summary>
	/// Peak blur size reached when AddPostEffect fades the blur in.
	/// </summary>
	public float postEffectStrength = 4f;
	public AudioClip Star4ReceivedGameplay;
	public AudioClip Star4ReceivedUI;
	public AudioClip starReceivedSound;
	public AudioClip openPopupSound;
	public AudioClip closePopupSound;

#region Singleton

	/// <summary>
	/// Set by Awake; in edit mode it may instead be filled lazily by GetInstance.
	/// </summary>
	private static GuiSettings instance;

	public void SetInstance(GuiSettings inst)
	{
		instance = inst;
	}

	public static GuiSettings GetInstance()
	{
		// Outside play mode Awake may not have run, so in the editor the component is looked up in
		// the scene once and cached.
		if (Application.isEditor && !Application.isPlaying && instance == null)
		{
			instance = FindObjectOfType<GuiSettings>();
		}
		return instance;
	}

	void Awake()
	{
		SetInstance(this);
	}

	void OnDestroy()
	{
		// Clears the registration only when this object is the registered one, so destroying a
		// second copy leaves the active instance in place.
		if (GetInstance() == this)
		{
			SetInstance(null);
		}
	}

#endregion


#region Design

	public int GuiMapWidth = 720;
	public int GuiMapHeight = 1280;
	/// <summary>
	/// Alpha 158 of 255, roughly 62 percent opaque black, returned by GetBackgroundColor.
	/// </summary>
	public Color BackgroundCloserColor = new Color32(0,0,0,158);
	public UIBasicSprite.Type PanelBorderType = UIBasicSprite.Type.Sliced;
	public UIBasicSprite.AdvancedType PanelBorderCenter = UIBasicSprite.AdvancedType.Sliced;
	public UIBasicSprite.Type PanelBackgroundType = UIBasicSprite.Type.Filled;
	public Rect PanelBackgroundAnchors;
	public Rect PanelBackgroundBigAnchors;
	public Rect CloseCrossAnchors;
	public Rect CloseCrossBigAnchors;
	public UILabel DefaultTextDesign;
    public UILabel DefaultTextDesignInner;
	/// <summary>
	/// SetButtonDesign reads these Rect fields as four anchor offsets, not as a rectangle: x is
	/// left, width is bottom, y is right and height is top.
	/// </summary>
	public Rect ButtonAnchors;
	public UILabel ButtonDesign;
	public Rect ButtonGreenAnchors;
	public UILabel ButtonGreenDesign;
	public Rect ButtonBigAnchors;
	public UILabel ButtonBigDesign;
    public Rect ButtonBlueAnchors;
    public UILabel ButtonBlueDesign;
	public Rect ButtonRedAnchors;
	public UILabel ButtonRedDesign;
	public Rect HeaderPanelAnchors;
	public Rect HeaderPanelBigAnchors;
	public UILabel HeaderPanelDesign;
	public UILabel HeaderPanelDesign2;
	public UILabel HeaderPanelDesignBig;
	public UILabel HeaderPanelDesign2Big;
	public Rect HeaderPanelTopAnchors;
	public Rect HeaderPanelBottomAnchors;
	public Rect HeaderPanelPanelBorderAnchors;
	public Rect HeaderPanelPanelBigBorderAnchors;
	public Sprite SalamanderNormal;
	public Sprite SalamanderSad;
	public Sprite SalamanderHappy;
	public GameObject BottomDecorations;
	public UIAtlas atlasForChildren;
	public UIAtlas atlasForChildren2;
	public UIAtlas atlasForChildren3;
	public FriendButton friendPickPrefab;
	public FriendScore friendScorePrefab;

#endregion


#region Public methods

	/// <summary>
	/// Returns null when there is no instance or the prefab is unassigned, otherwise the prefab's
	/// GameObject.
	/// </summary>
	public static GameObject GetFriendScorePrefab()
	{
		if (GetInstance() == null)
		{
			return null;
		}

		if (GetInstance().friendScorePrefab != null)
		{
			return GetInstance().friendScorePrefab.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Same null rules as GetFriendScorePrefab, for the friend pick prefab.
	/// </summary>
	public static GameObject GetFriendPickPrefab()
	{
		if (GetInstance() == null)
		{
			return null;
		}

		if (GetInstance().friendPickPrefab != null)
		{
			return GetInstance().friendPickPrefab.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Each sound helper does nothing when there is no instance or its clip is unassigned, and
	/// otherwise plays the clip at full volume through SoundUtils.
	/// </summary>
	public static void PlayOpenPopupSound()
	{
		Debug.Log("Play popup sound");

		if (GetInstance() == null) return;
		if (GetInstance().openPopupSound == null) return;


		SoundUtils.PlaySound(GetInstance().openPopupSound, 1f);
	}

	public static void PlayStarReceivedSound()
	{
		if (GetInstance() == null) return;
		if (GetInstance().starReceivedSound == null) return;


		SoundUtils.PlaySound(GetInstance().starReceivedSound, 1f);
	}

	public static void PlayStar4ReceivedSoundGameplay()
	{
        if (GetInstance() == null) return;
		if (GetInstance().Star4ReceivedGameplay == null) return;


		SoundUtils.PlaySound(GetInstance().Star4ReceivedGameplay, 1f);
	}
	
	public static void PlayStar4ReceivedSoundUI()
	{
        if (GetInstance() == null) return;
		if (GetInstance().Star4ReceivedUI == null) return;


		SoundUtils.PlaySound(GetInstance().Star4ReceivedUI, 1f);
	}

	public static void PlayClosePopupSound()
	{
		if (GetInstance() == null) return;
		if (GetInstance().closePopupSound == null) return;


		SoundUtils.PlaySound(GetInstance().closePopupSound, 1f);
	}

	public Color GetBackgroundColor()
	{
		return BackgroundCloserColor;
	}

	/// <summary>
	/// Returns false when there is no instance.
	/// </summary>
	public static bool HasBackgroundAlphaAnimation()
	{
		GuiSettings instance = GuiSettings.GetInstance();
		if (instance != null)
		{
			return instance.BackgroundAlphaAnimation;
		}

		return false;
	}

	/// <summary>
	/// Returns false only on the FlashPlayer platform.
	/// </summary>
	public static bool AlphaAnimationsPopups()
	{
		if (Application.platform == RuntimePlatform.FlashPlayer)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns a fixed false, as do HasPopupScaleAnimation and UpdateButtonScale.
	/// </summary>
	public static bool HasButtonStartBounceAnimation()
	{
		return false;
	}

	public static bool HasPopupScaleAnimation()
	{
		return false;
	}


	public static bool UpdateButtonScale()
	{
		return false;
	}


	/// <summary>
	/// Edits the label's vertex list in place. Left and right are the text's horizontal bounds,
	/// which most styles use to normalise x into 0..1, so equal bounds give infinite or NaN
	/// positions. None leaves the vertices untouched, and so does any style not listed.
	/// </summary>
	public static void ApplyTextDeformation(BetterList<Vector3> verts,float left, float right,UILabel.DeformationStyle deformationStyle,float deformationValue,string text)
	{
		switch (deformationStyle)
		{
			case UILabel.DeformationStyle.None:
				break;
			case UILabel.DeformationStyle.Radial:
				ApplyTextRadialDeformation(verts,deformationValue,left,right);
				return;
			case UILabel.DeformationStyle.RadialPlain:
				ApplyTextRadialPlainDeformation(verts,deformationValue,left,right);
				break;
			case UILabel.DeformationStyle.Wave:
				ApplyTextWaveDeformation(verts,deformationValue,left,right);
				break;
			case UILabel.DeformationStyle.Sin:
				ApplyTextSinDeformation(verts,deformationValue,left,right);
				break;
			case UILabel.DeformationStyle.Vertical:
				ApplyTextVerticalDeformation(verts,deformationValue,left,right);
				break;
			case UILabel.DeformationStyle.Squeez:
				ApplyTextSqueezDeformation(verts,deformationValue,left,right);
				break;
			case UILabel.DeformationStyle.RandomRotate:
				ApplyTextRandomRotateDeformation(verts,deformationValue,left,right,text);
				break;
		}
	}

	/// <summary>
	/// Adds v·sin(πx)·cos(πx), which equals v/2·sin(2πx): zero at both ends and at the middle, up
	/// by v/2 at x=0.25 and down by v/2 at x=0.75.
	/// </summary>
	private static void ApplyTextWaveDeformation(BetterList<Vector3> verts, float deformationValue,float left,float right)
	{
		int c = 0;
		foreach(Vector3 v in verts)
		{
			float xn = (v.x - left)/(right - left);
			verts[c] = new Vector3(v.x,v.y + deformationValue*Mathf.Sin(xn*Mathf.PI)*Mathf.Cos(xn*Mathf.PI),v.z);
			++c;
		}
	}
	
	/// <summary>
	/// Arches the line: the offset v·sin(πx) is zero at both edges and reaches the full value at
	/// the centre, so v=10 lifts a vertex at x=0.5 by 10.
	/// </summary>
	private static void ApplyTextSinDeformation(BetterList<Vector3> verts, float deformationValue,float left,float right)
	{
		int c = 0;
		foreach(Vector3 v in verts)
		{
			float xn = (v.x - left)/(right - left);
			verts[c] = new Vector3(v.x,v.y + deformationValue*Mathf.Sin(xn*Mathf.PI),v.z);
			++c;
		}
	}

	/// <summary>
	/// The offset uses sin of the vertex index in radians, not the vertex position, so indices 0,
	/// 1, 2 and 3 get 0, 0.84, 0.91 and 0.14 times the value and neighbouring vertices jitter up
	/// and down.
	/// </summary>
	private static void ApplyTextSqueezDeformation(BetterList<Vector3> verts, float deformationValue,float left,float right)
	{
		int c = 0;
		foreach(Vector3 v in verts)
		{
			verts[c] = new Vector3(v.x,v.y + deformationValue*Mathf.Sin(c),v.z);
			++c;
		}
	}
	
	/// <summary>
	/// Bends the text along a circular arc whose half angle is degree, given in degrees. The radius
	/// is half the width over sin of the half angle, so the chord spans the full width. For degree
	/// 30 and width 200, sin is 0.5 and r is 200, with the circle centre 200 units below the
	/// midpoint. Vertices are read as quads of four, so the list length must be a multiple of four.
	/// </summary>
	private static void ApplyTextRadialDeformation(BetterList<Vector3> verts, float degree, float left, float right)
	{
		float width =  right - left;
		// A near-zero angle returns early, which also keeps the sin(dr) divisor in the radius from
		// being zero.
		if(Math.Abs(degree) < 0.0001f)
		{
			return;
		}
		float dr = (degree/Mathf.Rad2Deg);

		float r = width/2.0f/(Mathf.Sin(dr));
		Vector3 circleCenter = new Vector3((right + left)/2.0f,-r,0);

		Vector3 shift;
		shift = new Vector3();
		
		//step 4 vertices per letter
		for(int i = 0; i < verts.size; i+= 4)
		{
			Vector3 leftBottom = verts[i]; //playerVerts 0
			Vector3 rightBottom = verts[i+1]; //playerVerts 1
			Vector3 rightTop = verts[i+2]; //playerVerts 2
			Vector3 leftTop = verts[i+3]; //playerVerts 3
			
			// Only the glyph's mean x is kept; y is 0, so each glyph rotates about a point on the
			// line y=0.
			Vector3 pivot = new Vector3((leftBottom.x + rightBottom.x + rightTop.x + leftTop.x)/4.0f,0,0);
			
			// Each glyph's angle is interpolated from π/2+dr down to π/2−dr using pivot.x divided
			// by width, which moves the glyphs left to right across the arc.
			float cir = Mathf.Lerp( Mathf.PI/2 + dr, Mathf.PI/2 - dr, pivot.x/width );
			Vector3 onCircle = new Vector3(circleCenter.x + Mathf.Cos(cir)*r,Mathf.Sin(cir)*r);
			
			Vector3 sh = onCircle - pivot;
			
			// The first glyph's offset is recorded so that its vertical shift can be subtracted
			// from every glyph, which keeps the first letter at its original height.
			if(i == 0)
			{
				shift = sh;
			}
			
			sh = sh + new Vector3(0, -shift.y);
			
			for(int j = 0; j < 4; ++j)
			{
				Vector3 c = verts[i+j] - pivot;
				
				float angle = Mathf.Atan2(c.y,c.x);
				
				// Rotating each corner about the pivot by cir−π/2 tilts the glyph to follow the
				// arc's tangent before sh moves it onto the circle.
				float turn = angle + cir - Mathf.PI/2;
				verts[i+j] = pivot + new Vector3(Mathf.Cos(turn)*(c.magnitude),Mathf.Sin(turn)*(c.magnitude)) + sh;
				
			}
		}
	}
	
	/// <summary>
	/// Tilts each glyph about its own centre by a pseudo-random angle in [−degree, degree) derived
	/// from the characters, so the same text always gets the same tilts. Glyph k uses text[k], so
	/// the text needs at least one character per quad of four vertices.
	/// </summary>
	private static void ApplyTextRandomRotateDeformation(BetterList<Vector3> verts, float degree, float left, float right, string text)
	{

		if(Math.Abs(degree) < 0.0001f)
		{
			return;
		}
		
		float dr = (degree/Mathf.Rad2Deg);
		float randm = 0; // bad rnd
		
		//step 4 vertices per letter
		for(int i = 0; i < verts.size; i+= 4)
		{
			Vector3 leftBottom = verts[i]; //playerVerts 0
			Vector3 rightBottom = verts[i+1]; //playerVerts 1
			Vector3 rightTop = verts[i+2]; //playerVerts 2
			Vector3 leftTop = verts[i+3]; //playerVerts 3
			
			Vector3 pivot = new Vector3(
				(leftBottom.x + rightBottom.x + rightTop.x + leftTop.x)/4.0f,
				(leftBottom.y + rightBottom.y + rightTop.y + leftTop.y)/4.0f,
				(leftBottom.z + rightBottom.z + rightTop.z + leftTop.z)/4.0f
				);
			
			// Mixes the previous value with the character code. For a first letter 'A' (code 65),
			// 65/255 × 1.997 ≈ 0.509; its fractional part 0.509 gives 2×0.509−1 ≈ 0.018 of the
			// maximum angle.
			float nrnd = (randm + text[i/4]/255.0f)*1.997f;

			randm = nrnd - (float)Math.Floor(nrnd);
			float cir = (randm*2 - 1 ) *dr;
			
			for(int j = 0; j < 4; ++j)
			{
				Vector3 c = verts[i+j] - pivot;
				
				float angle = Mathf.Atan2(c.y,c.x);
				
				float turn = angle + cir;
				verts[i+j] = pivot + new Vector3(Mathf.Cos(turn)*(c.magnitude),Mathf.Sin(turn)*(c.magnitude));
				
			}
		}
	}


	/// <summary>
	/// Bends the line into a half circle whose radius is the value. At the left edge x is pulled
	/// left by the full value, at the right edge it is pushed right, and at the centre y rises by
	/// the full value.
	/// </summary>
	private static void ApplyTextRadialPlainDeformation(BetterList<Vector3> verts, float dagree,float left,float right)
	{
		int c = 0;
		foreach(Vector3 v in verts)
		{
			float xn = (v.x - left)/(right - left);
			verts[c] = new Vector3(v.x - dagree*Mathf.Cos(xn*Mathf.PI),v.y + dagree*Mathf.Sin(xn*Mathf.PI),v.z);
			++c;
		}
	}

	/// <summary>
	/// Tilts the line linearly: y shifts by value × (x − 0.5), so the left edge drops by half the
	/// value and the right edge rises by half.
	/// </summary>
	private static void ApplyTextVerticalDeformation(BetterList<Vector3> verts, float dagree,float left,float right)
	{
		int c = 0;
		foreach(Vector3 v in verts)
		{
			float xn = (v.x - left)/(right - left);
			verts[c] = new Vector3(v.x, v.y + dagree*(xn - 1/2f),v.z);
			++c;
		}
	}

	/// <summary>
	/// Destroys the previous effect if one is given. Then, only when an instance with a blur shader
	/// exists and a main camera is present, it adds a Blur component to that camera and fades its
	/// size from 0 to postEffectStrength over 0.2 seconds. The returned component is what
	/// RemovePostEffect expects; null means nothing was added.
	/// </summary>
	public static UnityEngine.Object AddPostEffect(UnityEngine.Object postEffectOld)
	{
		float postEffectStrength = 4f;
		if (postEffectOld != null)
		{
			UnityEngine.Object.Destroy(postEffectOld);
		}

		if (GetInstance() != null && GetInstance().postEffectShader != null)
		{
			postEffectStrength = GetInstance().postEffectStrength;
				
			GameObject cameraGo = null;
			if (Camera.main != null)
			{
				cameraGo = Camera.main.gameObject;
			}
			
			if (cameraGo == null)
			{
				return null;
			}

			Blur postEffect = cameraGo.AddComponent<Blur>();
			postEffect.blurShader = GetInstance().postEffectShader;
			TweenDelegate.Begin(postEffect.gameObject, 0.2f, delegate(float f, bool finished)
			{
				postEffect.blurSize = f * postEffectStrength;
			});

			return postEffect;
		}
			
		return null;
	}

	public static void RemovePostEffect(UnityEngine.Object postEffect)
	{
		if (postEffect != null)
		{
			Blur blurEffect = postEffect as Blur;
			if (blurEffect != null)
			{
				// Captures the current size so the fade runs from that size down to zero over 0.2
				// seconds.
				float blurSize = blurEffect.blurSize;
				// The fade-out tween runs on a separate temporary object, which is destroyed
				// together with the blur when the tween finishes.
				GameObject go = new GameObject("BlurRemover");
				TweenDelegate.Begin(go, 0.2f, delegate(float f2, bool finished)
				{
					// If the blur was destroyed elsewhere during the fade, the temporary object is
					// still destroyed once the tween finishes.
					if (blurEffect != null)
					{
						float f3 = 1 - f2;
						blurEffect.blurSize = f3 * blurSize;
						
						if (finished)
						{
							blurEffect.enabled = false;
							UnityEngine.Object.Destroy(go);
							UnityEngine.Object.Destroy(blurEffect);
						}
					}
					else if (finished)
					{
						UnityEngine.Object.Destroy(go);
					}
				});
			}
		}
	}

	public static Vector2[] Makeuv2(BetterList<Vector2> uvs, BetterList<Vector3> verts)
	{
		BetterList<Vector2> uv2 = new BetterList<Vector2>();
		return uv2.ToArray();
	}

	/// <summary>
	/// Plays the star sound first. Then, when an instance and a particle prefab exist, it adds the
	/// prefab as a child of icon and emits a burst of 30 particles.
	/// </summary>
	public static void SpawnStarParticles(GameObject icon)
	{
		GuiSettings.PlayStarReceivedSound();
		GuiSettings instance = GuiSettings.GetInstance();
		if (instance != null)
		{
			ParticleSystem p = instance.starParticles;
			if (p != null)
			{
				ParticleSystem ps = NGUITools.AddChild(icon, p.gameObject).GetComponent<ParticleSystem>();
				ps.Emit(30);
			}
		}
	}

#endregion


#region SetButtonDesign

	/// <summary>
	/// Styles the first child label of a button sprite from the design sample whose sprite name
	/// matches, and sets the label's font size. Only when the sprite has exactly one child is the
	/// label re-anchored inside the sprite. The sprite is then grown, never shrunk, to at least its
	/// atlas sprite size, so a 100×40 widget on a 120×50 atlas sprite becomes 120×50. For unmatched
	/// sprite names only the label's anchor update mode changes.
	/// </summary>
	public void SetButtonDesign(UISprite uiSprite)
	{
		bool hasNeedToApplySize = false;
		if (uiSprite.transform.childCount == 2)
		{
			// Two children only produce a log message and no anchoring.
			Debug.Log("Child count for button " + uiSprite.name + " = 2:" + uiSprite.spriteName, uiSprite.gameObject);
		}		
		if (uiSprite.transform.childCount == 1)
		{
			hasNeedToApplySize = true;
		}

		UILabel uiLabelInner = null;
		// Includes inactive children; only the first label found is styled.
		UILabel[] labels = uiSprite.GetComponentsInChildren<UILabel>(true);
		if (labels.Length > 0)
		{
			uiLabelInner = labels[0];
		}
		
		// A missing label is logged as an error only for buttons that NeededLabelForButton says
		// need one; in both cases styling stops here.
		if (uiLabelInner == null)
		{
			if (NeededLabelForButton(uiSprite))
			{
				Debug.LogError("No label found for: " + uiSprite.spriteName + " (" + uiSprite.name + ")", uiSprite.gameObject);
			}
			return;
		}

		uiLabelInner.updateAnchors = UIRect.AnchorUpdate.OnEnable;

		LabelFontStyle labelFontStyle = uiLabelInner.GetComponent<LabelFontStyle>();
		if (labelFontStyle == null)
		{
			Debug.LogError("No label font style found!", uiLabelInner.gameObject);
			// A missing LabelFontStyle is logged, then added, so styling continues.
			labelFontStyle = uiLabelInner.gameObject.AddComponent<LabelFontStyle>();
		}

		UISpriteData atlasSprite = uiSprite.GetAtlasSprite();
		if (atlasSprite == null)
		{
			Debug.LogError("No sprite found for: " + uiSprite.spriteName, uiSprite.gameObject);
			return;
		}

		// Each block below checks its own sprite names, and no name appears in two blocks, so at
		// most one block styles a given sprite.
		if (ButtonDesign != null)
		{
			if (uiSprite.spriteName == "button")
			{
				
				uiLabelInner.fontSize = ButtonDesign.fontSize;
				if (hasNeedToApplySize)
				{
					Rect a = ButtonAnchors;
					uiLabelInner.SetAnchor(uiSprite.gameObject);
					// Relative 0 and 1 pin the label to the sprite's left/bottom and right/top
					// edges, with the rect fields as pixel offsets.
					uiLabelInner.leftAnchor.Set(0,a.x);
					uiLabelInner.bottomAnchor.Set(0,a.width);
					uiLabelInner.rightAnchor.Set(1,a.y);
					uiLabelInner.topAnchor.Set(1,a.height);
				}
				
				labelFontStyle.SetSample(ButtonDesign);

				uiSprite.width = Math.Max(uiSprite.width, atlasSprite.width);
				uiSprite.height = Math.Max(uiSprite.height, atlasSprite.height);
			}
		}

		if (ButtonGreenDesign != null)
		{
			if (uiSprite.spriteName == "green-button" || uiSprite.spriteName == "button-green")
			{
				uiLabelInner.fontSize = ButtonGreenDesign.fontSize;
				if (hasNeedToApplySize)
				{
					Rect a = ButtonGreenAnchors;
					uiLabelInner.SetAnchor(uiSprite.gameObject);
					uiLabelInner.leftAnchor.Set(0,a.x);
					uiLabelInner.bottomAnchor.Set(0,a.width);
					uiLabelInner.rightAnchor.Set(1,a.y);
					uiLabelInner.topAnchor.Set(1,a.height);
				}
				
				labelFontStyle.SetSample(ButtonGreenDesign);
				
                uiSprite.width = Math.Max(uiSprite.width, atlasSprite.width);
                uiSprite.height = Math.Max(uiSprite.height, atlasSprite.height);
            }
        }

		if (ButtonBigDesign != null)
		{
			if (uiSprite.spriteName == "button-big" || uiSprite.spriteName == "big-button")
			{
				uiLabelInner.fontSize = ButtonBigDesign.fontSize;
				if (hasNeedToApplySize)
				{
					Rect a = ButtonBigAnchors;
					uiLabelInner.SetAnchor(uiSprite.gameObject);
					uiLabelInner.leftAnchor.Set(0,a.x);
					uiLabelInner.bottomAnchor.Set(0,a.width);
					uiLabelInner.rightAnchor.Set(1,a.y);
					uiLabelInner.topAnchor.Set(1,a.height);
				}
				
				labelFontStyle.SetSample(ButtonBigDesign);
				
                uiSprite.width = Math.Max(uiSprite.width, atlasSprite.width);
                uiSprite.height = Math.Max(uiSprite.height, atlasSprite.height);
            }
        }

        if (ButtonBlueDesign != null)
        {
            if (uiSprite.spriteName == "button-blue" || uiSprite.spriteName == "blue-button")
            {
                uiLabelInner.fontSize = ButtonBlueDesign.fontSize;
                if (hasNeedToApplySize)
                {
                    Rect a = ButtonBlueAnchors;
                    uiLabelInner.SetAnchor(uiSprite.gameObject);
                    uiLabelInner.leftAnchor.Set(0, a.x);
                    uiLabelInner.bottomAnchor.Set(0, a.width);
                    uiLabelInner.rightAnchor.Set(1, a.y);
                    uiLabelInner.topAnchor.Set(1, a.height);
                }

                labelFontStyle.SetSample(ButtonBlueDesign);

                uiSprite.width = Math.Max(uiSprite.width, atlasSprite.width);
                uiSprite.height = Math.Max(uiSprite.height, atlasSprite.height);
            }
        }

        if (ButtonRedDesign != null)
        {
            if (uiSprite.spriteName == "button-red" || uiSprite.spriteName == "red-button")
            {
                uiLabelInner.fontSize = ButtonRedDesign.fontSize;
				if (hasNeedToApplySize)
				{
					Rect a = ButtonRedAnchors;
					uiLabelInner.SetAnchor(uiSprite.gameObject);
					uiLabelInner.leftAnchor.Set(0,a.x);
					uiLabelInner.bottomAnchor.Set(0,a.width);
					uiLabelInner.rightAnchor.Set(1,a.y);
					uiLabelInner.topAnchor.Set(1,a.height);
				}
				
				labelFontStyle.SetSample(ButtonRedDesign);
				
                uiSprite.width = Math.Max(uiSprite.width, atlasSprite.width);
                uiSprite.height = Math.Max(uiSprite.height, atlasSprite.height);
            }
        }
    }

	/// <summary>
	/// Returns false for the listed sprite names or when the sprite carries any of the listed
	/// button or slider components, and true otherwise. It only decides whether a missing label is
	/// reported.
	/// </summary>
	static bool NeededLabelForButton(UISprite uiSprite)
	{
		if (uiSprite.spriteName == "button-config" || uiSprite.spriteName == "button-play" || uiSprite.spriteName == "button-close" || 
		    uiSprite.spriteName == "button-back" || uiSprite.spriteName == "button-menu" || uiSprite.spriteName == "button-next" || uiSprite.spriteName == "button-restart")
		{
			return false;
		}

		if (uiSprite.GetComponent<CustomLanguageButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<FullscreenButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<HelpButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<ScreenShotButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<MusicVolumeSlider>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<GenericVolumeSlider>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<RateGameButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<ExitButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<FacebookGroupButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<OkGroupButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<TechnicalHelpButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<LeaderboardsButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<MoreGamesButton>() != null)
		{
			return false;
		}

		if (uiSprite.GetComponent<RemoveAdsButton>() != null)
		{
			return false;
		}
		return true;
	}

#endregion

	/// <summary>
	/// Returns false when there is no instance.
	/// </summary>
	public static bool EnabledPopupTiles()
	{
		GuiSettings instance = GuiSettings.GetInstance();
		if (instance != null)
		{
			return instance.EnablePopupTiles;
		}
		return false;
	}


#region ShowHidePopups

	#region ShowHide

	/// <summary>
	/// For the Top pivot NGUIMath.GetPivotOffset gives (0.5, 1), so X is −(0)×width = 0 and Y is
	/// −1×height, one UI root height downward.
	/// </summary>
	public static float GetShowHidePositionX()
	{
		return -(NGUIMath.GetPivotOffset(ShowPopupPivot).x * 2 - 1) * GuiBase.GetUIRootWidth();
	}

	public static float GetShowHidePositionY()
	{
		return -(NGUIMath.GetPivotOffset(ShowPopupPivot).y * 2 - 1) * GuiBase.GetUIRootHeight();
	}
	
	/// <summary>
	/// The close variants drop the leading minus, so with the Top pivot they give 0 and +height.
	/// </summary>
	public static float ShowHidePositionCloseX()
	{
		return (NGUIMath.GetPivotOffset(ClosePopupPivot).x * 2 - 1) * GuiBase.GetUIRootWidth();
	}
	
	public static float ShowHidePositionCloseY()
	{
		return (NGUIMath.GetPivotOffset(ClosePopupPivot).y * 2 - 1) * GuiBase.GetUIRootHeight();
	}

	#endregion


	#region Tiles

	/// <summary>
	/// With the Left pivot the offset is (0, 0.5), so X is −3 root widths and Y is 0. With
	/// world=true the step is measured in camera units instead of UI root units.
	/// </summary>
	public static float GetPopupTilesXMovement(bool world = false)
	{
		Vector2 offset = NGUIMath.GetPivotOffset(TilesPopupPivot);
		float w = world ? UIUtils.GetCameraWidth() : GuiBase.GetUIRootWidth();
		return (offset.x * 2 - 1) * w * 3;
	}
	
	public static float GetPopupTilesYMovement(bool world = false)
	{
		Vector2 offset = NGUIMath.GetPivotOffset(TilesPopupPivot);
		float h = world ? UIUtils.GetCameraHeight() : GuiBase.GetUIRootHeight();
		return (offset.y * 2 - 1) * h * 3;
	}

	#endregion


	/// <summary>
	/// Negates the sum of offset and show position, so with the Top pivot and no offset the popup
	/// starts at (0, +root height), one screen above.
	/// </summary>
	public static void SetStartPosition(Transform popupTransform, MainPanel mainPanelForAnimation = null, Vector3 positionOffset = default(Vector3))
	{
		Vector3 newPostion = - new Vector3(
			positionOffset.x + GuiSettings.GetShowHidePositionX(),
			positionOffset.y + GuiSettings.GetShowHidePositionY(),
			0);

		
		popupTransform.localPosition = newPostion;
	}


	/// <summary>
	/// Tweens the object's local position to endPosition over ShowHideTime with OpenMethod easing.
	/// A supplied onFinished list replaces the tween's list, and finishedAction is appended to it
	/// as a one-shot callback. Without a list, finishedAction replaces any existing callbacks. The
	/// open sound plays only when number is 0, so staggered tiles play it once.
	/// </summary>
	public static void StartPopupMovement(
		GameObject getAnimationObject, 
		Vector3 endPosition = new Vector3(),  
		Action finishedAction=null, 
		List<EventDelegate> onFinished=null, 
		int number = 0
	)
	{
		TweenPosition tweenPosition = TweenPosition.Begin(getAnimationObject, ShowHideTime, endPosition);
		SetEaseMethod(tweenPosition, GuiSettings.OpenMethod);
		
		if (onFinished != null)
		{
			tweenPosition.onFinished = onFinished;

			if (finishedAction != null)
			{
				EventDelegate.Add(tweenPosition.onFinished, new EventDelegate.Callback(()=>{
					finishedAction.Invoke();
				}), true);
			}
		}
		else if (finishedAction != null)
		{
			EventDelegate.Set(tweenPosition.onFinished, new EventDelegate.Callback(()=>{
				finishedAction.Invoke();
			}), true);
		}


		if (number == 0) 
		{
			GuiSettings.PlayOpenPopupSound();
		}
	}

	/// <summary>
	/// Moves tile i to i times the tile step; with the Left pivot, tile 2 goes to −6 root widths. A
	/// new tween starts only when that target differs by more than 0.0001 from the running tween's
	/// target or, with no running tween, from the current position, so repeated calls don't restart
	/// the motion.
	/// </summary>
	public static void StartTilesMove(GameObject go, int i, bool world = false, Action onAnimationCompleted=null)
	{
		float x_mov = GuiSettings.GetPopupTilesXMovement(world);
		float y_mov = GuiSettings.GetPopupTilesYMovement(world);
		
		float to_x = x_mov * i;
		float to_y = y_mov * i;
		
		TweenPosition tweenPosition = go.GetComponent<TweenPosition>();
		if (tweenPosition && tweenPosition.enabled)
		{
			if (Math.Abs(tweenPosition.to.x - to_x) > 0.0001f || Math.Abs(tweenPosition.to.y - to_y) > 0.0001f)
			{
				// Passing on the running tween's callback list keeps its pending finish actions.
				List<EventDelegate> listEvent = tweenPosition.onFinished;
	
				Vector3 pos = new Vector3(to_x, to_y, tweenPosition.to.z);
				StartPopupMovement(go.gameObject, pos, onAnimationCompleted, listEvent, i);
			}
		}
		else 
		{
			Vector3 startPos = go.transform.localPosition;
			if (Math.Abs(startPos.x - to_x) > 0.0001f || Math.Abs(startPos.y - to_y) > 0.0001f)	
			{
				Vector3 pos = new Vector3(to_x, to_y, startPos.z);
				StartPopupMovement(go.gameObject, pos, onAnimationCompleted, null, i);
			}
		}
	}
	#endregion


	
	/// <summary>
	/// Sets the easing and, for the bubbling methods on any platform but FlashPlayer, clears the
	/// tween's animation curve.
	/// </summary>
	public static void SetEaseMethod(UITweener tweenScale, UITweener.Method openMethod)
	{
		tweenScale.method = openMethod;

		if (openMethod == UITweener.Method.BubblingIn || openMethod == UITweener.Method.BubblingOut)
		{
			if (Application.platform != RuntimePlatform.FlashPlayer)
			{
				tweenScale.animationCurve = null;
			}
		}
	}


	/// <summary>
	/// Without a sprite name, returns the first atlas. With a name, returns the first of the three
	/// atlases that holds the sprite. The second and third are not searched when the first is
	/// unassigned, and null means no match or no instance.
	/// </summary>
	public static UIAtlas GetDefaultAtlas(string spriteName = null)
	{
		GuiSettings instance = GetInstance();
		if (instance != null)
		{
			if (string.IsNullOrEmpty(spriteName))
			{
				return instance.atlasForChildren;
			}
			else if (instance.atlasForChildren != null)
			{
				if (GetInstance().atlasForChildren.GetSprite(spriteName) != null)
				{
					return instance.atlasForChildren;
				}
				else if (instance.atlasForChildren2 != null && instance.atlasForChildren2.GetSprite(spriteName) != null)
				{
					return instance.atlasForChildren2;
				}
				else if (instance.atlasForChildren3 != null && instance.atlasForChildren3.GetSprite(spriteName) != null)
				{
					return instance.atlasForChildren3;
				}
			}
		}
		return null;
	}
}
