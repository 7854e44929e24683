/*
 * The first instance to run Awake becomes Instance, and later instances never replace it.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T> {
	public static T Instance { get; private set; }

	public virtual void Awake () {
		if (Instance == null) {
			Instance = this as T;
		}
	}
}
