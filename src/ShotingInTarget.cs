/*
 * Runs a unit's shooting each frame. While a reload is pending it only stops the shooting
 * animation. Without a target, it takes the first unit from the opposing list in UnitManager that
 * is within range and angle. With a target, it fires once TimeShoot has passed since the last
 * shot, as long as rounds remain in the clip. Firing spawns visual bullets and applies damage
 * directly to the target's UnitSettings, scaled by a per-BattleIndex multiplier. Kills can raise
 * the rank through RanksUnits, and SetRankSettings adds that rank's bonuses onto the current
 * stats.
 */
using UnityEngine;

public class ShotingInTarget : MonoBehaviour
{
 private AnimationControler AC;
 private RanksUnits RU;
 private UnitSettings US;
 public UnitManager UnitsAll;

 public GameObject Target;

 public Transform Muzzle01;
 public Transform Muzzle02;

 public Transform Muzzle01_Shoot;
 public Transform Muzzle02_Shoot;

 private PackedSprite Muzzle01_Shoot_Sprite;
 private PackedSprite Muzzle02_Shoot_Sprite;

 public string SoundShoot = "null";

 public Transform Turret;

 public GameObject Bullet;
 public GameObject Laser;
 public GameObject Kamikadze;

 [System.Serializable]
 public class IndexEffectAttacks
    {
        public int BattleIndex;
        /// <summary>
        /// The multiplier used when a target's UnitSettings.BattleIndex equals BattleIndex.
        /// </summary>
        public float IndexEffectAttackKoefBase = 2; 
    }

 public IndexEffectAttacks[] IndexEffectAttack;


 /// <summary>
 /// TimeNow is the time of the last shot, CageNow the rounds left in the clip, and TimeNowRecharge
 /// the time the reload ends.
 /// </summary>
 private float TimeNow;
 private int CageNow;
 private float TimeNowRecharge;
 public bool gunpoint;
 /// <summary>
 /// Cage is the number of rounds per clip and RechargeTime the pause after the clip empties.
 /// TimeShoot is the minimum time between shots.
 /// </summary>
 public int Cage = 50;
 public float RechargeTime = 1.0f;
 public float speedBullet = 5;
 public float TimeShoot = 1.0f;
 public float Damage = 10;
 public float DistanceToTarget = 10;
 public int PercentRicochet = 10;

 public int Kills = 0;
 public int IDRanks=0;
 private int k_damage = 5;
 /// <summary>
 /// The largest angle in degrees between the unit's forward direction and a new target. The default
 /// 90 accepts anything in front.
 /// </summary>
 public float angleShoot = 90;

 public float IndexEffectAttackKoef = 3;


    // Use this for initialization
    void Awake()
    {
        UnitsAll = GameObject.Find("UnitManager")?.GetComponent<UnitManager>();
        // The clip is filled before Start adds the rank's Cage bonus, so that bonus only takes
        // effect after the first reload.
        CageNow = Cage;
        AC = GetComponent<AnimationControler>();
        RU = GetComponent<RanksUnits>();
        US = GetComponent<UnitSettings>();
    }

    void Start()
    { 
        UnitsAll = GameObject.Find("UnitManager").GetComponent<UnitManager>();
        if(Muzzle01_Shoot)
        Muzzle01_Shoot_Sprite = Muzzle01_Shoot.GetComponent<PackedSprite>();
        if (Muzzle02_Shoot)
        Muzzle02_Shoot_Sprite = Muzzle02_Shoot.GetComponent<PackedSprite>();       
        // Setting TimeNow here delays the first shot by TimeShoot after spawning.
        TimeNow = Time.time;
        SetRankSettings();
    }

    void OnDrawGizmos()
    {
        // Draws the range sphere in the editor: blue for non-friendly units, red for friendly
        // ones.
        if (!GetComponent<UnitSettings>().FriendlyUnit)
        {
            Gizmos.color = Color.blue;
        }
        else
        {
            Gizmos.color = Color.red;
        }
        Gizmos.DrawWireSphere(transform.position, DistanceToTarget);
    }
    // Update is called once per frame
    void Update()
    {
        // Reloading: leaves the shooting animation and does nothing else until TimeNowRecharge has
        // passed.
        if (TimeNowRecharge > Time.time)
        {
            if (AC.shoot)
            {
                AC.shoot = false;
                AC.MoveChar();               
            }
            return;
        }

        if (Target != null)
        {
            // Leaving range drops the target; the else branch below takes a new one.
            if (Vector3.Distance(Target.transform.position, transform.position) > DistanceToTarget)
            {
                Target = null;
                AC.shoot = false;
                AC.MoveChar();
                return;
            }

            // Fires only when more than TimeShoot has passed since the last shot and the clip is
            // not empty.
            if (TimeNow + TimeShoot < Time.time && CageNow > 0)
            {
                // Heroes are not turned here. Robots turn only their Turret toward the target, and
                // other units turn their whole object.
                if (!US.Hero)
                {
                    if (US.TypeUnit == UnitSettings.TypeUnits.Robot)
                    {
                        Turret.LookAt(Target.transform);
                    }
                    else
                    {
                        gameObject.transform.LookAt(Target.transform);
                    }

                }
                SoundManager.PlaySFX(SoundShoot, false, 0, 1, 1, transform.position);
                // A Kamikadze prefab replaces firing: it is spawned and the unit is destroyed. The
                // damage step below still runs in the same frame.
                if (Kamikadze != null)
                {
                    Instantiate(Kamikadze, transform.position, Quaternion.identity);
                    US.DestroyUnit();

                }
                else
                {
                    // Each muzzle that is set plays its flash and spawns its own bullet aimed at
                    // the target's current position, so two-muzzle units spawn two bullets per
                    // shot. Damage is not carried by the bullets.
                    if (Muzzle01_Shoot)
                    {
                        Muzzle01_Shoot_Sprite.PlayAnim("Shoot");
                        if (Bullet != null)
                        {
                            GameObject bulletClone;
                            bulletClone = Instantiate(Bullet, Muzzle01_Shoot.transform.position, Quaternion.identity) as GameObject;
                            bulletClone.GetComponent<Bullet>().PositionTarget = Target.transform.position;
                            bulletClone.transform.LookAt(Target.transform);
                        }
                        if (Laser != null)
                        {
                            Laser.SetActive(true);
                        }
                    }
                    if (Muzzle02_Shoot)
                    {
                        Muzzle02_Shoot_Sprite.PlayAnim("Shoot");
                        if (Bullet != null)
                        {
                            GameObject bulletClone;
                            bulletClone = Instantiate(Bullet, Muzzle02_Shoot.transform.position, Quaternion.identity) as GameObject;
                            bulletClone.GetComponent<Bullet>().PositionTarget = Target.transform.position;
                            bulletClone.transform.LookAt(Target.transform);
                        }
                        if (Laser != null)
                        {
                            Laser.SetActive(true);
                        }
                    }
                }
                
                if (!AC.shoot)
                {
                    AC.shoot = true;
                    if (!US.Hero)
                    {
                        AC.StopChar();
                    }
                }
                AC.shoot = true;

                // The multiplier is reset to 1 each shot, and the last entry matching the target's
                // BattleIndex wins.
                IndexEffectAttackKoef = 1;
                for (int i = 0; i <= IndexEffectAttack.Length - 1; i++)
                {
                    if (IndexEffectAttack[i].BattleIndex == Target.GetComponent<UnitSettings>().BattleIndex)  { IndexEffectAttackKoef = IndexEffectAttack[i].IndexEffectAttackKoefBase; }
                }
                // For example, Damage 10 against a matching entry with base 2 deals 10 * 5 * 2 =
                // 100. A true result is counted as a kill and frees the unit to search for a new
                // target.
                if (Target.GetComponent<UnitSettings>().DamageUnit(Damage * k_damage * IndexEffectAttackKoef, PercentRicochet, transform.position))
                {
                    Kills++;
                    int R = Random.Range(1, 5);                    
                    // The rank is looked up from the kill count, and the bonuses are applied only
                    // when the rank actually changes.
                    if (IDRanks!=RU.SetRanks(Kills)) 
                    { 
                        IDRanks = RU.SetRanks(Kills);
                        SetRankSettings(); 
                    }                    
                    Target = null;
                }
                // When the last round is fired, the reload begins and the clip is refilled at
                // once. Update then waits out RechargeTime.
                CageNow--;
                if (CageNow <= 0)
                {                    
                    TimeNowRecharge = Time.time + RechargeTime;
                    CageNow = Cage;
                }

                TimeNow = Time.time;
            }
        }
        else
        {
            if (AC.shoot)
            {
                AC.shoot = false;
                AC.MoveChar();
            }
            // Friendly units search the enemy list and others search the full list. The first
            // match ends the search, so list order decides priority.
            foreach (GameObject go in US.FriendlyUnit ? UnitsAll.allUnitsListEnemy : UnitsAll.allUnitsList)
                if (isTargetInFiringArc(go)) { SetTarget(go); break; }
        }
    }
    /// <summary>
    /// The bonuses are added on top of the current values rather than replacing them. For example,
    /// Damage 10 with a rank bonus of 5 becomes 15, and a later rank bonus of 7 makes it 22.
    /// </summary>
    void SetRankSettings()
    {
        US.Ranks.material = RU.Rank[IDRanks].znak;
        US.Armor += RU.Rank[IDRanks].Armor;
        Cage += RU.Rank[IDRanks].Cage;
        RechargeTime += RU.Rank[IDRanks].RechargeTime;
        speedBullet += RU.Rank[IDRanks].speedBullet;
        TimeShoot += RU.Rank[IDRanks].TimeShoot;
        Damage += RU.Rank[IDRanks].Damage;
        DistanceToTarget += RU.Rank[IDRanks].DistanceToTarget;
        PercentRicochet += RU.Rank[IDRanks].PercentRicochet; 
    }

    void SetTarget(GameObject newTarget)
    {
        Target = newTarget;
    }

    bool isTargetInFiringArc(GameObject TargetTo)
    {
        // Normalizing does not change the angle; only the direction matters to Vector3.Angle.
        Vector3 direction = TargetTo.transform.position - transform.position;
        direction.Normalize();

        float angle = Vector3.Angle(direction, transform.forward);

        // A target counts only if it is strictly closer than DistanceToTarget and strictly inside
        // angleShoot.
        if (Vector3.Distance(TargetTo.transform.position, transform.position) < DistanceToTarget && angle < angleShoot)
        {
            // As a side effect, a standing non-hero Unit or Robot turns toward the accepted
            // target.
            if (!AC.move)
            {
                if (US.TypeUnit == UnitSettings.TypeUnits.Unit || US.TypeUnit == UnitSettings.TypeUnits.Robot)
                {
                    if (!US.Hero)
                    {
                        transform.LookAt(TargetTo.transform);
                    }
                }
            }            
            return true;
        }        
        return false;
    }
   

}
