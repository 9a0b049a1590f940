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
      // Counted for every spawn point, reserve enemies included, even though they start hidden.
      HudMenuManager.TotalEnemiesToKill++;
      GameObject enemySpwaned = Instantiate(enemy, transform.position+Vector3.up, transform.rotation);
      if (enemySpwaned.GetComponent<EnemyScript>())
      {
         enemySpwaned.GetComponent<EnemyScript>().isRunningMode = isRunningMode;
         enemySpwaned.GetComponent<EnemyScript>().SpeedMoveSpeed = SpeedMoveSpeed;
      }
      if (isReserveEnemy)
      {
         LevelsManager.instance.reserveEnemiesList.Add(enemySpwaned);
         // Hidden right after spawning, so it stays inactive until reactivated.
         enemySpwaned.SetActive(false);
      }
   }
   
}
