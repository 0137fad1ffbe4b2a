/*
 * Editor-created asset bundling tunable numbers for projectiles, spawning, enemies and the player,
 * each group a serializable class shown as a nested section in the inspector.
 */
using UnityEngine;

namespace DefaultNamespace
{
    [CreateAssetMenu(menuName = "Bubble Planets/Stats")]
    public class Stats : ScriptableObject
    {
        public ProjectileStats projectile;
        public SpawnStats spawnStats;
        public EnemyStats enemy;
        public PlayerStats player;
    }
    
    [System.Serializable]
    public class ProjectileStats
    {
        public int damage;
        public int fireSpeed;
        public int rotationSpeed;
        public int drag;
        /// <summary>
        /// bounce and angularDrag start at 2 in a newly created asset; the other fields start at
        /// zero.
        /// </summary>
        public float bounce = 2;
        public float angularDrag = 2;
    }

    [System.Serializable]
    public class SpawnStats
    {
        public float waitTime;
        public float timeBetweenSpawns;
    }
    [System.Serializable]
    public class EnemyStats
    {
        public float walkSpeed;
        public int damage;
    }
    [System.Serializable]
    public class PlayerStats
    {
        public int startingHealth;
    }
}
