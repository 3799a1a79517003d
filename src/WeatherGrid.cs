/*
 * Keeps a grid of weather particle systems around the camera and turns it on and off with
 * weatherScale. Start builds the cells at the camera centre plus startOffset, takes each cell's
 * first child particle system, and disables the cell. While weatherScale is above zero, Update
 * marks the grid active, moves it one step toward the padded camera view or recentres it when they
 * stop overlapping, and sets emission. When the scale drops to zero, emission is cut, and one
 * particle lifetime later DisableCells deactivates the cells unless the scale has risen again in
 * the meantime.
 */
using UnityEngine;
using System.Collections;

public class WeatherGrid : MonoBehaviour
{
	public enum State
	{
		Active,
		Stopping,
		Stopped
	}

	public State state;

	[Range(0f, 1f)]
	public float weatherScale;

	public float emissionRate = 0;

	public PrefabGrid weatherGrid;
	public Vector2 cameraPadding;
	public Vector2 startOffset = new Vector2(0, 0);

	public bool disableHidden = false;

	private float particleLifetime;

	public void Stop()
	{
		for(int ii = 0; ii < weatherGrid.Length; ii++)
		{
			weatherGrid[ii].particleSystem.Stop();
		}
	}

	public void Clear()
	{
		for (int ii = 0; ii < weatherGrid.Length; ii++)
		{
			weatherGrid[ii].particleSystem.Clear();
		}
	}

	public void Play()
	{
		for(int ii = 0; ii < weatherGrid.Length; ii++)
		{
			weatherGrid[ii].particleSystem.Play();
		}
	}

	//!KEEP
	public void ClearAndPrewarm()
	{
		StartCoroutine("ClearAndPrewarmIE");
	}

	public IEnumerator ClearAndPrewarmIE()
	{
		Stop();
		Clear();
		yield return null;

		if (weatherScale > 0)
		{
			Play();
			yield return null;

			for (int ii = 0; ii < weatherGrid.Length; ii++)
			{
				// Advancing each system by one particle lifetime fills the area at once, as if the
				// weather had already been falling.
				weatherGrid[ii].particleSystem.Simulate(weatherGrid[ii].particleSystem.startLifetime);
			}
			yield return null;

			Play();
		}
	}


	private void Start()
	{
		weatherGrid.CreateCells(Singleton<CameraScript>.Instance.cameraBounds.center + (Vector3)startOffset, this.transform, false);

		for (int ii = 0; ii < weatherGrid.Length; ii++)
		{
			ParticleSystem[] ps = weatherGrid[ii].obj.GetComponentsInChildren<ParticleSystem>(true);
			weatherGrid[ii].particleSystem = ps[0];
			// Each pass overwrites this value, so the last cell's lifetime sets the shutdown delay
			// in Update.
			particleLifetime = ps[0].startLifetime;

			weatherGrid[ii].obj.SetActive(false);
			weatherGrid[ii].particleSystem.emissionRate = 0f;
		}
	}

	private void Update()
	{
		if (weatherGrid == null || weatherGrid.rows == null || weatherGrid.rows.Length <= 0)
			return;

		if (weatherScale > 0)
		{
			if (state == State.Stopping)
			{
				CancelInvoke("DisableCells");
			} 

			state = State.Active;

			Bounds viewBounds = Singleton<CameraScript>.Instance.cameraBounds;
			viewBounds.extents += (Vector3)cameraPadding;

			// Only one edge move happens per frame; a view that no longer overlaps the grid
			// recentres it instead.
			if (!viewBounds.Intersects(weatherGrid.gridBounds))
			{
				weatherGrid.RepositionGrid(viewBounds.center + (Vector3)startOffset);
			}
			else if (viewBounds.max.x >= weatherGrid.gridBounds.max.x)
			{
				weatherGrid.MoveRight();
			}
			else if (viewBounds.max.y >= weatherGrid.gridBounds.max.y)
			{
				weatherGrid.MoveUp();
			}
			else if (viewBounds.min.x <= weatherGrid.gridBounds.min.x)
			{
				weatherGrid.MoveLeft();
			}
			else if (viewBounds.min.y <= weatherGrid.gridBounds.min.y)
			{
				weatherGrid.MoveDown();
			}

			for (int ii = 0; ii < weatherGrid.Length; ii++)
			{
				// For example, an emissionRate of 100 at a weatherScale of 0.25 gives 25 for each
				// cell.
				weatherGrid[ii].particleSystem.emissionRate =  emissionRate * weatherScale;

				if (disableHidden)
				{
					weatherGrid[ii].obj.SetActive(weatherGrid[ii].cellBounds.Intersects(viewBounds));
				}
				else if(!weatherGrid[ii].obj.activeSelf)
				{
					weatherGrid[ii].obj.SetActive(true);
				}
			}
		}
		else if (state == State.Active)
		{
			state = State.Stopping;
			for (int ii = 0; ii < weatherGrid.Length; ii++)
			{
				weatherGrid[ii].particleSystem.emissionRate = 0;
			}
			Invoke("DisableCells", particleLifetime);
		}
	}

	private void DisableCells()
	{
		if (state == State.Stopping)
		{
			state = State.Stopped;

			for (int ii = 0; ii < weatherGrid.Length; ii++)
			{
				weatherGrid[ii].obj.SetActive(false);
			}
		}
	}
}
