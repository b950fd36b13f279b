using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the plainest working view of each popup the game ships, on first request, and reuses it.
/// Each public field of a component or GameObject type gets a child object named after the field,
/// and each public parameterless method declared on the popup class (or a popup class it derives
/// from) a child button of that name, as the prefab's inspector and button wiring would.
/// </summary>
public class PrefabLibrary : MonoBehaviour
{
	/// <summary>
	/// Every concrete popup class of the game. A test may remove one to simulate a missing prefab.
	/// </summary>
	public static HashSet<Type> shippedPopups = new HashSet<Type>(Array.FindAll(typeof(IngamePopup).Assembly.GetTypes(), (Type type) => type.IsSubclassOf(typeof(IngamePopup)) && !type.IsAbstract));

	private static Dictionary<Type, IngamePopup> popups = new Dictionary<Type, IngamePopup>();

	/// <summary>
	/// The message that a popup's prefab held in its own labels, as localization keys: one label each.
	/// </summary>
	private static Dictionary<Type, string[]> messages = new Dictionary<Type, string[]>
	{
		{ typeof(CompletedGamePopup), new[] { "GameCompletedHeader", "GameCompletedDescr" } },
		{ typeof(PopupBlockedPopup), new[] { "PopupBlockedDescr" } },
		{ typeof(GiftSentPopup), new[] { "GiftSentDescr" } },
		{ typeof(MultipleGiftSentPopup), new[] { "MultipleGiftSentDescr" } },
		{ typeof(GiftNotSentInvitePopup), new[] { "GiftNotSentInviteDescr" } },
		{ typeof(InviteFriendsSimplePopup), new[] { "InviteFriendsDescr" } }
	};

	public static bool PopupExists(Type popupType)
	{
		return PrefabLibrary.shippedPopups.Contains(popupType);
	}

	public static IngamePopup GetPreloadedPopup(Type popupType)
	{
		if (!PrefabLibrary.PopupExists(popupType))
		{
			Debug.LogError("Popup prefab not found: " + popupType.Name);
			return null;
		}
		IngamePopup popup;
		// A popup destroyed with its interface is built again.
		if (!PrefabLibrary.popups.TryGetValue(popupType, out popup) || popup == null)
		{
			popup = PrefabLibrary.BuildPopup(popupType);
			PrefabLibrary.popups[popupType] = popup;
		}
		return popup;
	}

	private static IngamePopup BuildPopup(Type popupType)
	{
		// The object stays inactive, so Awake runs on the first show, after the fields are wired.
		GameObject gameObject = new GameObject(popupType.Name);
		gameObject.SetActive(false);
		GameObject parent = GuiBase.GetPopupParent();
		if (parent != null)
		{
			gameObject.transform.parent = parent.transform;
			gameObject.layer = parent.layer;
		}
		IngamePopup popup = (IngamePopup)gameObject.AddComponent(popupType);
		foreach (FieldInfo field in popupType.GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(popup, PrefabLibrary.AddPart(PrefabLibrary.AddChild(gameObject, field.Name), field.FieldType));
			}
		}
		foreach (MethodInfo method in popupType.GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			if (method.DeclaringType.IsSubclassOf(typeof(IngamePopup)) && method.GetParameters().Length == 0 && method.ReturnType == typeof(void) && !method.IsSpecialName)
			{
				UIButton button = (UIButton)PrefabLibrary.AddPart(PrefabLibrary.AddChild(gameObject, method.Name), typeof(UIButton));
				EventDelegate.Set(button.onClick, (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), popup, method));
			}
		}
		string[] keys;
		if (PrefabLibrary.messages.TryGetValue(popupType, out keys))
		{
			foreach (string key in keys)
			{
				UIUtils.Localize((UILabel)PrefabLibrary.AddPart(PrefabLibrary.AddChild(gameObject, key), typeof(UILabel)), key);
			}
		}
		return popup;
	}

	internal static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.layer = parent.layer;
		return child;
	}

	/// <summary>
	/// What a field of that type points at on the child: the child itself, its transform, or a new
	/// component. A button also gets the sprite and collider that a clickable button has.
	/// </summary>
	private static object AddPart(GameObject child, Type type)
	{
		if (type == typeof(GameObject))
		{
			return child;
		}
		if (type == typeof(Transform))
		{
			return child.transform;
		}
		if (type == typeof(UIButton))
		{
			child.AddComponent<UISprite>();
			child.AddComponent<BoxCollider>();
		}
		return child.AddComponent(type);
	}
}
