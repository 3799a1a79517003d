/*
 * Recolours the particles of this object's particle system once, a tenth of a second after Start,
 * also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class Stars : MonoBehaviour 
{
	private ParticleSystem thisParticleSystem;
	private ParticleSystem.Particle[] particleList;

	private void Start()
	{
		Invoke("ColorStars", 0.1f);
	}

	private void ColorStars()
	{
		thisParticleSystem = GetComponent<ParticleSystem>();
		particleList = new ParticleSystem.Particle[thisParticleSystem.particleCount];
		thisParticleSystem.GetParticles(particleList);

		for (int ii = 0; ii < particleList.Length; ii++)
		{
			// Values 0–2 (3%) give reddish stars, 3–4 (2%) bluish ones, and the rest stay white;
			// every star then gets a random alpha from 0.1 to 1.
			int rand = UnityEngine.Random.Range(0, 100);
			Color col = Color.white;
			if(rand < 3)
			{
				col = new Color(1, 0.5f, 0.5f, 1);
			} else if(rand < 5)
			{
				col = new Color(0.5f, 0.5f, 1, 1);
			}
			col = new Color(col.r, col.g, col.b, UnityEngine.Random.Range(0.1f, 1));
			particleList[ii].color = col;
		}
		thisParticleSystem.SetParticles(particleList, thisParticleSystem.particleCount);
	}
}
