/*
 * Animates pooled car meshes sliding along one cell and wrapping back to its start. OnConstruct
 * must run first, because it stores the cell and fills the array. Each OnUpdate call advances and
 * places every car. Release returns the meshes to PoolingManager and clears the array, so later
 * OnUpdate calls do nothing.
 */
using UnityEngine;

public class CarSceneryObjectManager : MonoBehaviour
{
	public CarSceneryObjectManager() { }

	public GameObject CarMeshPrefab;

	private CarSceneryObject[] m_CarMeshes = null;

	private stCell CurrentCell;

	public void OnConstruct(int numCars, stCell cell)
	{
		this.CurrentCell = cell;
		this.m_CarMeshes = new CarSceneryObject[numCars];
		for (int i = 0; i < numCars; i++)
		{
			this.m_CarMeshes[i] = new CarSceneryObject(PoolingManager.Create(this.CarMeshPrefab));
			// At 0.3 per second a car crosses the cell in about 3.3 seconds.
			this.m_CarMeshes[i].Speed = 0.3f;
			switch (cell.CellDirection)
			{
			case enCellDir.North:
			{
				this.m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
				break;
			}
			case enCellDir.East:
			{
				this.m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				break;
			}
			case enCellDir.West:
			{
				this.m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				break;
			}
			case enCellDir.South:
			{
				this.m_CarMeshes[i].Mesh.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
				break;
			}
			}
			// Spaces the cars evenly along the cell; with numCars 4 the timers are 0, 0.25, 0.5
			// and 0.75.
			this.m_CarMeshes[i].Timer = i * (1f / numCars);
		}
		// Places the cars at once instead of waiting for the next OnUpdate call.
		this.OnUpdate();
	}

	public void OnUpdate()
	{
		if (this.m_CarMeshes != null)
		{
			for (int i = 0; i < this.m_CarMeshes.Length; i++)
			{
				CarSceneryObject carSceneryObject = this.m_CarMeshes[i];
				carSceneryObject.Timer += carSceneryObject.Speed * Time.deltaTime;
				this.SetCarPosition(carSceneryObject);
				// The reset runs after positioning, so a car past 1 is drawn there once before it
				// jumps back to the start.
				if (carSceneryObject.Timer >= 1f)
				{
					carSceneryObject.Timer = 0f;
				}
			}
		}
	}

	public void Release()
	{
		if (this.m_CarMeshes != null)
		{
			for (int i = 0; i < this.m_CarMeshes.Length; i++)
			{
				PoolingManager.Recycle(this.m_CarMeshes[i].Mesh);
				this.m_CarMeshes[i] = null;
			}
			this.m_CarMeshes = null;
		}
	}

	private void SetCarPosition(CarSceneryObject car)
	{
		Vector3 cellPosition = this.CurrentCell.CellPosition;
		// Maps Timer 0..1 onto -19.995..+19.995; Timer 0.5 gives 0, the cell centre.
		float offset = car.Timer * 39.99f - 19.995f;
		switch (this.CurrentCell.CellDirection)
		{
		case enCellDir.North:
		{
			cellPosition.x += offset;
			break;
		}
		case enCellDir.East:
		{
			cellPosition.z += offset;
			break;
		}
		case enCellDir.West:
		{
			cellPosition.z += offset;
			break;
		}
		case enCellDir.South:
		{
			cellPosition.x += offset;
			break;
		}
		}
		car.Mesh.transform.position = cellPosition;
	}
}
