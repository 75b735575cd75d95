using UnityEngine;

/// <summary>
/// Instance is the T in the scene, else one made on a new GameObject.
/// </summary>
public class Singleton<T> where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			T instance = Object.FindObjectOfType<T>();
			if(instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
