/*
 * Health component. Set scales maxHealth by the difficulty manager. Damage raises the hit by the
 * held power-ups, clamps health at zero, raises events, may trigger slow motion, and spawns
 * floating damage text. RecalculateDifficulty rescales current health when the difficulty changes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using OffScreenStuff;

public class Stats : MonoBehaviour {
  public delegate void OnDamage( float amount, Vector3 attackDirection, Vector3 attackPosition );

  [SerializeField]
  [ReadOnlyAttribute]
  float health;
  public float maxHealth;

  [System.Serializable]
  public struct Events {
    public UnityEvent onDamageTaken;
    public UnityEvent onNoMoreHealth;
  }

  [SerializeField]
  Events events;
  OffScreenIndicator OffScreenScript;

  public GameObject CBTprefab;
    public HeadShot hShot;

  FPSPlayer player;


  public event OnDamage onDamage;
  /// <summary>
  /// The exact comparison works because Damage clamps health to exactly 0.
  /// </summary>
  public bool Alive { get { return 0.0f != health; } }
  public float Health { get { return health; } }
  public float MaxHealth { get { return maxHealth; } set { maxHealth = value; } }
  public UnityEvent onDamageTaken { get { return events.onDamageTaken; } }
  public UnityEvent onNoMoreHealth { get { return events.onNoMoreHealth; } }

  void Start() {
    Set();
    player = Locator.Get<FPSPlayer>();

    if(!SceneManagement.Name.Contains("Sniper"))
      OffScreenScript = FindObjectOfType<OffScreenIndicator>();
  }

  
  public void Set() {
    if( !DynamicDifficultyManager.Instance) {
      health = MaxHealth;
      return;
    }
    
    health = maxHealth * DynamicDifficultyManager.Instance.GetDifficulty();
  }

  public void Damage( float amount, Vector3 attackDirection, Vector3 attackPosition ) {
    if( health == 0.0f )
      return;

    // With bullet 1 and bulletRIP 0, a hit is multiplied by 1.25. With both held, it is multiplied
    // by 1.75.
    amount *= 1 + 0.25f * PowerUp.bullet + 0.5f * PowerUp.bulletRIP;
    health = Mathf.Max( health -  amount, 0.0f );
    if(onDamageTaken != null)
      onDamageTaken.Invoke();



        // This is checked after subtraction, so it compares the scaled hit with the health left. A
        // 60 hit on 100 leaves 40, and 60 > 40.
        if (amount > health)
        {
            

            // Range(0, 5) returns 0 to 4, so i == 3 happens one time in five.
            int i = Random.Range(0, 5);
            if(i==3 || (hShot && hShot.isHeadShot)) { 
            player.SlowMo();
            }
        }
            

        // Fires only once, because later calls return at the zero check at the top.
        if ( health == 0.0f && onNoMoreHealth != null)
      onNoMoreHealth.Invoke();

    if( onDamage != null )
    {
      onDamage( amount, attackDirection, attackPosition );
      // Damage text appears only when onDamage has subscribers.
      InitCBT(amount.ToString());
     
    }
  }

  public void RecalculateDifficulty()
  {
    if(!DynamicDifficultyManager.Instance)
      return;

    // Keeps the same fraction of health. For example, 50 at difficulty 1.0 becomes 75 at 1.5.
    health /= DynamicDifficultyManager.Instance.GetPreviousDifficulty();
    health *= DynamicDifficultyManager.Instance.GetDifficulty();
  }

    void InitCBT(string text)
    {
        GameObject CBT = Instantiate(CBTprefab);
        RectTransform CBTposition = CBT.GetComponent<RectTransform>();
        // The local transform is copied from the prefab after reparenting under the child named
        // DamageCanvas. The text is destroyed 0.4 seconds later.
        CBT.transform.SetParent((this.transform.Find("DamageCanvas")));
        CBTposition.transform.localPosition = CBTprefab.transform.localPosition;
        CBTposition.transform.localScale = CBTprefab.transform.localScale;
        CBTposition.transform.localRotation = CBTprefab.transform.localRotation;
        CBT.GetComponent<Text>().text = text;
        Destroy(CBT.gameObject, 0.4f);
        Debug.Log("displaydamage");
    }
}
