// Stand-in for HOTween (Holoville.HOTween): moves a named float or Color member of a target to a
// value over scaled time, run by an updater object kept across scene loads.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { EaseInOutCubic }

	public class TweenParms
	{
		internal readonly List<(string name, object value)> m_props = new List<(string, object)>();
		internal bool m_eased;

		public TweenParms Prop(string name, object value)
		{
			m_props.Add((name, value));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			m_eased = true;
			return this;
		}
	}

	public static class HOTween
	{
		static Updater s_updater;

		class Tween
		{
			public object target, from, to;
			public MemberInfo member;
			public float time, elapsed;
			public bool eased;
		}

		class Updater : MonoBehaviour
		{
			internal readonly List<Tween> m_tweens = new List<Tween>();

			void Update()
			{
				foreach (var tw in m_tweens.ToArray())
				{
					tw.elapsed += Time.deltaTime;
					float t = tw.elapsed >= tw.time - 0.0001f ? 1 : tw.elapsed / tw.time;
					if (tw.eased)
						t = t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
					if (!(tw.target is Object o) || o)
						Set(tw, tw.from is Color a && tw.to is Color b
							? new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)
							: (float)tw.from + ((float)tw.to - (float)tw.from) * t);
					if (t >= 1 || tw.target is Object d && !d)
						m_tweens.Remove(tw);
				}
			}
		}

		public static void To(object target, float duration, TweenParms parms)
		{
			if (s_updater == null)
			{
				var go = new GameObject("HOTween");
				Object.DontDestroyOnLoad(go);
				s_updater = go.AddComponent<Updater>();
			}
			foreach (var (name, value) in parms.m_props)
			{
				// Only float and Color members can be moved here. Any other value type, such as a
				// Vector3 that HOTween itself tweens, fails at the float cast in Update.
				var tw = new Tween { target = target, member = target.GetType().GetMember(name)[0], to = value, time = duration, eased = parms.m_eased };
				tw.from = tw.member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)tw.member).GetValue(target);
				s_updater.m_tweens.Add(tw);
			}
		}

		static void Set(Tween tw, object value)
		{
			if (tw.member is FieldInfo f)
				f.SetValue(tw.target, value);
			else
				((PropertyInfo)tw.member).SetValue(tw.target, value);
		}
	}
}
