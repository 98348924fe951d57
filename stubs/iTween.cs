// Stand-in for iTween: ScaleTo scales a GameObject to the x, y, z given over "time" seconds of
// scaled time, exact at the end. Other keys are ignored; a new ScaleTo replaces a running one.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInElastic, easeOutBack }

	Vector3 m_from, m_to;
	float m_time, m_elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		var s = target.transform.localScale;
		tween.m_from = s;
		tween.m_to = new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z));
		tween.m_time = Get(args, "time", 1);
		tween.m_elapsed = 0;
		tween.enabled = true;
	}

	static float Get(Hashtable args, string key, float value) => args.ContainsKey(key) ? (float)args[key] : value;

	void Update()
	{
		m_elapsed += Time.deltaTime;
		float t = m_elapsed >= m_time - 0.0001f ? 1 : m_elapsed / m_time;
		transform.localScale = new Vector3(m_from.x + (m_to.x - m_from.x) * t, m_from.y + (m_to.y - m_from.y) * t, m_from.z + (m_to.z - m_from.z) * t);
		enabled = t < 1;
	}
}
