using UnityEngine;

/// <summary>
/// Counts the race gates: each checkpoint counts once, when the object tagged "Player" is inside
/// its bounds.
/// </summary>
public class CheckpointManager : MonoBehaviour
{
	public Collider[] m_checkpoints;
	public int m_numCheckPointsPassed = 0;

	private bool[] m_passed;

	void Start ()
	{
		m_passed = new bool[m_checkpoints.Length];
	}

	void Update ()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null) return;

		for (int i = 0; i < m_checkpoints.Length; i++)
		{
			if (!m_passed[i] && m_checkpoints[i].bounds.Contains(player.transform.position))
			{
				m_passed[i] = true;
				m_numCheckPointsPassed++;
			}
		}
	}
}
