using UnityEngine;

public class DamageManager : MonoBehaviour
{
    public AudioClip[] HitSound;    // 피격 사운드배열
    public GameObject Effect;       // 피격 이펙트

    public int HP = 100;            // HP변수

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Hits are skipped only once HP is below zero; at exactly zero, damage still applies and is
    /// reported.
    /// </summary>
    public void ApplyDamage(int damage, GameObject killer)
    {
        // 죽었다면 종료
        if (HP < 0)
            return;

        // 피격사운드중 무작위로 선택하여 재생
        if (HitSound.Length > 0)
            AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);

        HP -= damage;


        // 플레이어에게 현재 HP를 전달한다.
        GameObject.FindGameObjectWithTag("Player").SendMessage("PlayerHealath", (float)HP);

        if (HP <= 0)
            Dead();

    }

    void Dead()
    {
        // 이펙트를 생성하고 현재 속도를 이어받게 한다.
        if (Effect)
        {
            GameObject effectObject = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
            // Velocity is copied only when both objects have a rigidbody.
            if (rigidbody && effectObject.rigidbody)
            {
                effectObject.rigidbody.velocity = rigidbody.velocity;
            }
        }
        // Zero timeScale freezes all scaled time, pausing the game.
        Time.timeScale = 0f;
    }
}
