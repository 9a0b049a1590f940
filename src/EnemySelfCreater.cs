/*
 * On start, spawns one enemy prefab one unit above this spawner, copies the running mode and move
 * speed onto its EnemyScript if present, and adds it to the kill total.
 */
using UnityEngine;

public class EnemySelfCreater : MonoBehaviour
{
   public GameObject enemy;
   public float SpeedMoveSpeed = 2;

   public bool isReserveEnemy = false;
   public bool isRunningMode;
   public Level level;
   void Start()
   {
      HudMenuManager.TotalEnemiesToKill++;
      GameObject spawnedEnemy = Instantiate(enemy, transform.position+Vector3.up, transform.rotation);
      if (spawnedEnemy.GetComponent<EnemyScript>())
      {
         spawnedEnemy.GetComponent<EnemyScript>().isRunningMode = isRunningMode;
         spawnedEnemy.GetComponent<EnemyScript>().SpeedMoveSpeed = SpeedMoveSpeed;
      }
      // Reserve enemies go into the manager's reserve list and start inactive, yet they were
      // already counted in the kill total above.
      if (isReserveEnemy)
      {
         LevelsManager.instance.reserveEnemiesList.Add(spawnedEnemy);
         spawnedEnemy.SetActive(false);
      }
   }
   
}
