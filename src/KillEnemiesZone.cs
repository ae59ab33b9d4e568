using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The training zone: the target dummies to knock down and the nodes to plant on. It places its
/// dummies, then readies its exit.
/// </summary>
public class KillEnemiesZone : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _dummyPrefabs;
    [SerializeField]
    private Transform[] _dummySpawnPoints;

    private readonly List<Creature> _targetDummiesInZone = new List<Creature>();
    /// <summary>
    /// The dummies, in spawn order; a dummy that is down reads as null.
    /// </summary>
    public List<Creature> TargetDummiesInZone { get { return _targetDummiesInZone; } }

    private List<PlantSwitch> _nodes;
    public List<PlantSwitch> Nodes { get { return _nodes; } }

    private void Awake()
    {
        _nodes = new List<PlantSwitch>(GetComponentsInChildren<PlantSwitch>());
    }

    private void Start()
    {
        SpawnDummies();
        GetComponentInChildren<KillEnemiesZoneExit>().Init();
    }

    private void SpawnDummies()
    {
        _targetDummiesInZone.Clear();
        for (int i = 0; i < _dummyPrefabs.Length; i++)
        {
            GameObject dummy = Instantiate(_dummyPrefabs[i], _dummySpawnPoints[i].position, Quaternion.identity);
            dummy.transform.SetParent(transform);
            _targetDummiesInZone.Add(dummy.GetComponent<Creature>());
        }
    }

    /// <summary>
    /// Puts fresh dummies in place of the old ones and clears every node.
    /// </summary>
    public IEnumerator RespawnContents()
    {
        foreach (Creature dummy in _targetDummiesInZone)
        {
            if (dummy != null)
            {
                Destroy(dummy.gameObject);
            }
        }
        yield return null;
        SpawnDummies();
        foreach (PlantSwitch node in _nodes)
        {
            node.Clear();
        }
    }
}
