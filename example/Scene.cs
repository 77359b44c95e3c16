using System.Collections.Generic;
using UnityEngine;

// The engine's part: a scene's objects, started, updated and tapped as Unity does it.
public class Scene
{
	public string name;
	public List<GameObject> objects = new List<GameObject> ();

	public Scene (string name)
	{
		this.name = name;
	}

	public GameObject this[string objectName] {
		get { return objects.Find (o => o.name == objectName); }
	}

	public GameObject Add (string objectName, bool active = true)
	{
		GameObject o = new GameObject (objectName);
		o.SetActive (active);
		objects.Add (o);
		return o;
	}

	public T Add<T> (string objectName, bool active = true) where T : Component, new ()
	{
		return Add (objectName, active).AddComponent<T> ();
	}

	public T Get<T> (string objectName) where T : class
	{
		return this[objectName].GetComponent<T> ();
	}

	public void Start ()
	{
		Send ("Start");
	}

	// One frame: Update on each active object, then the frame's input is over.
	public void Frame ()
	{
		Send ("Update");
		Input.keyDown = KeyCode.None;
		Input.mouseDown = false;
		Input.mouseUp = false;
	}

	void Send (string message)
	{
		foreach (GameObject o in objects.ToArray ()) {
			if (o.activeSelf) {
				o.SendMessage (message);
			}
		}
	}

	public void Tap (string objectName)
	{
		this[objectName].SendMessage ("OnMouseDown");
		this[objectName].SendMessage ("OnMouseUp");
	}

	public void Click (string objectName)
	{
		this[objectName].SendMessage ("OnClick");
	}

	// A finger down on an object at one place, up at another: a frame each.
	public void Touch (string objectName, Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		Input.mouseDown = true;
		this[objectName].SendMessage ("OnMouseDown");
		Frame ();
		Input.mousePosition = to;
		Input.mouseUp = true;
		Frame ();
	}
}
