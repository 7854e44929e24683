/*
 * Each time the object is enabled, plays its animation clip by sampling it by hand for three
 * seconds and lets the player tap once it passes two seconds.
 */
using UnityEngine;
using System.Collections;

public class TutorialTimer : MonoBehaviour
{
	Animation m_anim;
	UserControl m_userControl;
	Coroutine m_routine;

	void OnEnable()
	{
		m_userControl = FindObjectOfType<UserControl> ();	

		m_anim  = GetComponent<Animation> ();

		if (m_routine != null)
			StopCoroutine (m_routine);
		m_routine = StartCoroutine (Animate ());
	}

	IEnumerator Animate()
	{

		float time = 0;
		
		yield return null;
		
		m_anim.Rewind ();
		
		m_anim.clip.SampleAnimation (gameObject, 0);

		
		while (time <= 3)
		{
			m_anim.clip.SampleAnimation (gameObject, time);
			
			// The clock advances 0.016 per frame rather than by real time, so tapping unlocks
			// around frame 126 and the loop ends near frame 188.
			time += 0.016f;

			if (time>2)
			{
				m_userControl.SetCanTap (true);
			}

			yield return null;
		}

	}
}
