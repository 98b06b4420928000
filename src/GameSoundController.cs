/*
 * Holds the gangster's death clips and the AK-47's and the other gun's clips as fields filled from
 * outside; it has no methods.
 */
using UnityEngine;

/**
 * 歹徒的声音, 由场景设置, GangsterSoundControllerS 从这里取
 */
public class GameSoundController : MonoBehaviour {
    public AudioClip[] dieClips;

    public AudioClip Ak47Shoot;
    public AudioClip Ak47clipin;
    public AudioClip Ak47clipout;
    public AudioClip Ak47boltpull;

    public AudioClip Shoot;
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
}
