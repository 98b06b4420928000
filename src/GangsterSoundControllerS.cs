/*
 * Gives each object that carries it its own death, AK47 and generic gun sounds. Start copies the
 * clips from the GameSoundController on the "GameSniper" object into eight new AudioSources.
 * Public methods then play them when sound is on. Reloads are chains of Invoke calls by method
 * name, so those methods must keep their names.
 */
using UnityEngine;

public class GangsterSoundControllerS : MonoBehaviour {

	private AudioClip[] dieClips;

	private AudioSource dieAudio; 
	
	private AudioSource Ak47ShootAudio;

	private AudioSource Ak47clipinAudio;

	private AudioSource Ak47clipoutAudio;

	private AudioSource Ak47boltpullAudio;

	private AudioSource ShootAudio;

	private AudioSource clipinAudio;
	
	private AudioSource clipoutAudio;
	
	private AudioSource boltpullAudio;

	void Start () {
		// The scene must contain an object named "GameSniper" with a GameSoundController, or Start
		// fails here.
		GameSoundController gs = GameObject.Find("GameSniper").GetComponent<GameSoundController>();
		dieClips = gs.dieClips;
		dieAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		dieAudio.loop = false;
		dieAudio.playOnAwake = false;
		dieAudio.clip=dieClips[0];
		dieAudio.volume=dieVolume;
		dieAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		Ak47ShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		Ak47ShootAudio.loop = false;
		Ak47ShootAudio.playOnAwake = false;
		Ak47ShootAudio.clip=gs.Ak47Shoot;
		Ak47ShootAudio.volume=Ak47ShootVolume;
		Ak47ShootAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		Ak47clipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		Ak47clipinAudio.loop = false;
		Ak47clipinAudio.playOnAwake = false;
		Ak47clipinAudio.clip=gs.Ak47clipin;
		Ak47clipinAudio.volume=Ak47clipinVolume;
		Ak47clipinAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		Ak47clipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		Ak47clipoutAudio.loop = false;
		Ak47clipoutAudio.playOnAwake = false;
		Ak47clipoutAudio.clip=gs.Ak47clipout;
		Ak47clipoutAudio.volume=Ak47clipoutVolume;
		Ak47clipoutAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		Ak47boltpullAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		Ak47boltpullAudio.loop = false;
		Ak47boltpullAudio.playOnAwake = false;
		Ak47boltpullAudio.clip=gs.Ak47boltpull;
		Ak47boltpullAudio.volume=Ak47boltpullVolume;
		Ak47boltpullAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		ShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		ShootAudio.loop = false;
		ShootAudio.playOnAwake = false;
		ShootAudio.clip=gs.Shoot;
		ShootAudio.volume=ShootVolume;
		ShootAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		clipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		clipinAudio.loop = false;
		clipinAudio.playOnAwake = false;
		clipinAudio.clip=gs.clipin;
		clipinAudio.volume=clipinVolume;
		clipinAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		clipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		clipoutAudio.loop = false;
		clipoutAudio.playOnAwake = false;
		clipoutAudio.clip=gs.clipout;
		clipoutAudio.volume=clipoutVolume;
		clipoutAudio.rolloffMode = AudioRolloffMode.Logarithmic;
		
		boltpullAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		boltpullAudio.loop = false;
		boltpullAudio.playOnAwake = false;
		boltpullAudio.clip=gs.boltpull;
		boltpullAudio.volume=boltpullVolume;
		boltpullAudio.rolloffMode = AudioRolloffMode.Logarithmic;
	}

    /// <summary>
    /// Field initializers run before Start, so the volume fields already hold their values when the
    /// sources are set up.
    /// </summary>
    private float dieVolume = 1f;
	void Update () {
	
	}
	private int index=0;
	private int st=1;
	public void PlayerdDie() {
		if(!GameData.isSound) {
			return;
		}
				
		// A death clip only starts if none is playing, so repeated calls during one clip are
		// ignored.
		if(!dieAudio.isPlaying){
			//播放死亡动画的完成的时候，就播放Sound
			dieAudio.clip=dieClips[Random.Range(0,dieClips.Length)];
			dieAudio.Play();
		}
	}
	
	
	float steptime=0;
	
	private float Ak47ShootVolume=0.4f;

	public void AK47ShootSound(){
		if(!GameData.isSound) {
			return;
		}
		// A new shot can restart the clip once playback passes 0.11 seconds, so rapid fire cuts
		// each shot short instead of stacking.
		if(!Ak47ShootAudio.isPlaying  
	       || (Ak47ShootAudio.time>0.11)) {
			Ak47ShootAudio.Play();
		}
	}
	
	private float Ak47clipinVolume=1f;
	private float Ak47clipoutVolume=1f;
	public void AK47ClipSound(){
		if(!GameData.isSound) {
			return;
		}
		// If clip-out is still playing, nothing is scheduled, so the clip-in step of that call is
		// skipped too.
		if(!Ak47clipoutAudio.isPlaying)
	    {
			Ak47clipoutAudio.Play();
			//Ak47clipinAudio should be played after the clipoutsound ended.
			Invoke("AK47ClipInSound",1.7f);
		}	
	}
	
	/// <summary>
	/// The sound setting is checked again because it may have changed during the 1.7 second delay.
	/// </summary>
	public void AK47ClipInSound(){
		if(!GameData.isSound) {
			return;
		}
		if(!Ak47clipinAudio.isPlaying){
			Ak47clipinAudio.Play();
		}
	}
	

	
	private float Ak47boltpullVolume=1f;
	public void AK47BoltpullSound(){
		if(!GameData.isSound) {
			return;
		}
		if(!Ak47boltpullAudio.isPlaying){
			Ak47boltpullAudio.Play();
		}
	}
	
	private float ShootVolume=0.4f;
	public void GunShootSound(){
		if(!GameData.isSound) {
			return;
		}
		// Player.ShootingInterval serves as the retrigger point: after that many seconds into the
		// clip, a new shot restarts it.
		if(!ShootAudio.isPlaying  || ShootAudio.time > Player.ShootingInterval) {
			ShootAudio.Play();
		}
	}
	private float clipinVolume=1f;
	private float clipoutVolume=1f;
	public void GunClipSound(){
		// The reload chain is: clip-out 0.3 seconds after this call, clip-in 0.2 seconds after
		// that, then bolt-pull 0.8 seconds later, so bolt-pull comes about 1.3 seconds in. Each
		// step schedules the next only if its own sound actually started.
		Invoke("GunClipOutSound",0.3f);
	}
	
	public void GunClipOutSound(){
		if(!GameData.isSound) {
			return;
		}
		if(!clipoutAudio.isPlaying){
			clipoutAudio.Play();
			//GunClipInSound should be played after the clipoutsound ended.
			Invoke("GunClipInSound",0.2f);
		}
	}
	
	public void GunClipInSound(){
		if(!GameData.isSound) {
			return;
		}
		if(!clipinAudio.isPlaying){
			clipinAudio.Play();
			Invoke("GunBoltpullSound",0.8f);
		}
	}
	
	private float boltpullVolume=1f;
	public void GunBoltpullSound(){
		if(!GameData.isSound) {
			return;
		}
		if(!boltpullAudio.isPlaying){
			boltpullAudio.Play();
		}
	}
}
