// Stand-in for the NGUI 2 widget kit (not the kit): the widgets that the game's scripts call. A click
// reaches OnClick through Engine.Click; a checkbox or popup list tells its receiver its new value.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	string shown = "";

	public string text
	{
		get { return shown; }
		set { Engine.ShowText(gameObject, ref shown, value); }
	}
}

/// <summary>A disabled button takes no clicks.</summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	bool ticked;

	/// <summary>A change is shown and sent to the receiver's functionName; a box that becomes
	/// checked unchecks the other boxes under its radioButtonRoot.</summary>
	public bool isChecked
	{
		get { return ticked; }
		set
		{
			if (ticked == value)
				return;
			ticked = value;
			Engine.Show(gameObject, (value ? "checked " : "unchecked ") + gameObject.name);
			if (eventReceiver)
				eventReceiver.SendMessage(functionName, value);
			if (value && radioButtonRoot)
				Uncheck(radioButtonRoot);
		}
	}

	void Uncheck(Transform root)
	{
		foreach (var child in root.children)
		{
			var box = child.GetComponent<UICheckbox>();
			if (box && box != this)
				box.isChecked = false;
			Uncheck(child);
		}
	}

	/// <summary>The ticked box of a radio group stays ticked unless the group can be empty.</summary>
	void OnClick()
	{
		if (!ticked || !radioButtonRoot || optionCanBeNone)
			isChecked = !isChecked;
	}
}

public class UIPopupList : MonoBehaviour
{
	public string[] items = new string[0];
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	string chosen;

	/// <summary>A change is shown and sent to the receiver's functionName.</summary>
	public string selection
	{
		get { return chosen; }
		set
		{
			if (Engine.ShowText(gameObject, ref chosen, value) && eventReceiver)
				eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	[NonSerialized] public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

/// <summary>Fades the widget on its object from one alpha to another over duration seconds once played.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 0, to = 1, duration = 1;
	float elapsed;
	bool playing, forward;

	public void Play(bool forward)
	{
		this.forward = forward;
		elapsed = 0;
		playing = true;
		Apply();
	}

	void Update()
	{
		if (!playing)
			return;
		elapsed = Math.Min(elapsed + Time.deltaTime, duration);
		playing = elapsed < duration;
		Apply();
	}

	void Apply()
	{
		float k = duration > 0 ? elapsed / duration : 1;
		if (!forward)
			k = 1 - k;
		GetComponent<UIWidget>().alpha = from + (to - from) * k;
	}
}
