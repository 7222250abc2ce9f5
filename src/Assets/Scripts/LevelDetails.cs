/*
 * Holds one level's data: spawn points, enemy lists, timer, reward, finish point and strings, all
 * read by LevelSpawner.
 */
using UnityEngine;

public class LevelDetails : MonoBehaviour {
    public Transform player;
    public GangstersData[] gangsters;
    public EnemyData[] enemies;
    public float timer;
    public int reward;
    public Transform finish;
    
    public Transform[] cameraPositions;
    public bool isEscapelevel;
    public string[] mainString;
}
