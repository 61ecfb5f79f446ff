/*
 * Controls one rabbit through a timed state machine. Update counts fTameDaley down and moves to
 * the next state when it drops below zero. Init must run first, because it hands the aim and
 * direction transforms to the turret and the animator. Shoot starts a sequence that moves from
 * prepare to kick to turret shot and back to waiting. HitToRabit takes life and plays an effect
 * and a sound. It then picks a hit reaction, a death, or a faint that revives the rabbit after 2.6
 * seconds.
 */
using UnityEngine;

public class Rabbit_Cell : MonoBehaviour {
	
	public Transform MainDirect;
	
	public Transform AimTarget;
	
	public AnimationManager_Rabbit m_Rabbit;
	
	public HidingObstacle m_HidingObstacle;
	
	/// <summary>
	/// Update has no case for STATE_DEATH, so the rabbit stays in it until another call changes the
	/// state.
	/// </summary>
	public enumRabbitState en_RabbitState; 
	
	private GameObject m_EffectManager;
	
	public float fRabbitLife;
	
	public Turret m_Turret;
	
	/// <summary>
	/// Seconds left in the current timed state, set by whichever call or case enters that state.
	/// </summary>
	private float fTameDaley;
	
	// Use this for initialization
	void Start () {
		m_EffectManager = GameObject.Find("EffectManager");
	}
	
	// Update is called once per frame
	void Update () {
		
		switch(en_RabbitState)
			{
			case enumRabbitState.STATE_WAITING:
			
				break;
			
			case enumRabbitState.STATE_PREPARE_SHOOTING:
				// This is 0 without an obstacle, so the kick starts on the next frame. With an
				// obstacle it is 0.5 seconds, while the obstacle opens.
				fTameDaley -=Time.deltaTime;
				if(fTameDaley<0)
					{
						m_Rabbit.animationState = m_Rabbit.Kick_01;
					
						en_RabbitState = enumRabbitState.STATE_SHOOTING;
					
					
						// The turret fires 0.05 seconds after the kick animation starts.
						fTameDaley = 0.05f;
					}
				break;
			
				case enumRabbitState.STATE_SHOOTING:
				fTameDaley -=Time.deltaTime;
				if(fTameDaley<0)
					{
					
						m_Turret.ShotTheEnemy();
					
						en_RabbitState = enumRabbitState.STATE_END_SHOOTING;
					
						// Waits 1.5 seconds before the rabbit can be sent to shoot again.
						fTameDaley = 1.5f;
					}
				
				break;
				
				case enumRabbitState.STATE_END_SHOOTING:
					fTameDaley -=Time.deltaTime;
				if(fTameDaley<0)
					{
						en_RabbitState = enumRabbitState.STATE_WAITING;
					}
				
				break;
				
				case enumRabbitState.STATE_FAINT:
				fTameDaley -=Time.deltaTime;
				if(fTameDaley<0)
					{
						// The rabbit revives with 25.1 life, so one more hit of 35.1 brings it to
						// -10 and takes it down again. The collider that was turned off at the
						// knockout comes back on.
						fRabbitLife = 25.1f;
					
						m_Rabbit.animationState = m_Rabbit.Wake_up_01;
					
						en_RabbitState = enumRabbitState.STATE_WAITING;
					
						collider.enabled = true;
					}
				
				break;
				
				case enumRabbitState.STATE_HIT:
				fTameDaley -=Time.deltaTime;
				if(fTameDaley<0)
					{
						en_RabbitState = enumRabbitState.STATE_WAITING;
					}
				
				break;
				
				// Joy does not set fTameDaley, so this state lasts whatever is left of the
				// previous countdown. If that is already below zero, the state ends on the next
				// frame.
				case enumRabbitState.STATE_JOY:
				fTameDaley -=Time.deltaTime;
				if(fTameDaley<0)
					{
						en_RabbitState = enumRabbitState.STATE_WAITING;
					}
				
				break;
				}
	}
	
	#region "Init"
	
	/// <summary>
	/// Points the turret and the animator at this cell's transforms, then resets the turret.
	/// </summary>
	public void Init()
		{
			en_RabbitState = enumRabbitState.STATE_WAITING;
		
			m_Turret.m_TheAim = AimTarget;
		
			m_Turret.m_TheMainDirect = MainDirect;
			
			m_Turret.SetDefaul();
		
			m_Rabbit.tr_MainDirect = MainDirect;
			
			m_Rabbit.SetExternalParametr();
		}
	
	#endregion
	
	#region "RabbitReaction"
	public void Shoot(){
		
		en_RabbitState = enumRabbitState.STATE_PREPARE_SHOOTING;
		
		// Reset, so that the obstacle case below decides the delay.
		fTameDaley = 0.0f;
		
		if(m_HidingObstacle!= null){
					 	m_HidingObstacle.OpenObstacle();
					    fTameDaley = 0.5f;
		              }
		
		}
	
	
	
	public void Joy(){
		
		en_RabbitState = enumRabbitState.STATE_JOY;
		
		// The integer Random.Range excludes its upper bound, so this gives 0, 1 or 2.
		int RabbitEmotionJoy = Random.Range(0,3);
		
		if(RabbitEmotionJoy == 0)
			{
				m_Rabbit.animationState = m_Rabbit.EmotionJoy_01;
			}
		if(RabbitEmotionJoy == 1)
			{
				m_Rabbit.animationState = m_Rabbit.EmotionJoy_02;
			}
		if(RabbitEmotionJoy == 2)
			{
				m_Rabbit.animationState = m_Rabbit.EmotionJoy_03;
			}
		
		
		
	}
	
	public void HitToRabit(Vector3 HitPosVector){
		
		int RabbitRandomReact = 0;
		
		// Each hit costs 35.1 life. For example, 25.1 drops to -10.0, which takes the knockout
		// branch.
		fRabbitLife-=35.1f;
		
		enumSoundType m_SoundType = enumSoundType.SOUND_TAP_TO_RABBIT_01;
		
		// Uses SOUND_TAP_TO_RABBIT_01 or one of the two enum values after it.
		m_SoundType+= Random.Range(0,3);
		
		m_EffectManager.GetComponent<EffectManager>().InitEffect(EnumEffectType.HIT_TO_RABBIT,HitPosVector);
		
		SoundManager.instance.PlaySound(m_SoundType);
		
		
		if(fRabbitLife > 0)
		 	{
				en_RabbitState = enumRabbitState.STATE_HIT;
				
				fTameDaley = 0.6f;
		
				RabbitRandomReact = Random.Range(0,2);
		
				if(RabbitRandomReact == 0)
					{
						m_Rabbit.animationState = m_Rabbit.Hit_01;
					}
				else
					{
						m_Rabbit.animationState = m_Rabbit.Hit_02;
					}
					
					
				// Hits that don't take the rabbit down earn a coin only in normal mode.
				if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_NORMAL)
					{
						GameParameter.instace.iCoins++;
						GameParameter.instace.iUpdateHut = 1;
					}
			}
			else
			{
				en_RabbitState = enumRabbitState.STATE_DEATH;
				
				// Turning off the collider stops further hits while the rabbit is down.
				collider.enabled = false;
					
				RabbitRandomReact = Random.Range(0,2);
				
				// In pumpkin mode both rolls are forced to 1, so a knocked-out rabbit always
				// faints and never counts as dead.
				if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN){
					RabbitRandomReact = 1; }
		
				if(RabbitRandomReact == 0)
					{
						m_Rabbit.animationState = m_Rabbit.Dead_01;
					}
				else
					{
						m_Rabbit.animationState = m_Rabbit.Dead_02;
						
						// Outside pumpkin mode, only this roll being 1 (one in five, after
						// Dead_02's one in two) turns the death into a faint, about 10% overall.
						RabbitRandomReact = Random.Range(0,5);
						
						if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN){
					RabbitRandomReact = 1; }
						
						if(RabbitRandomReact == 1)
							{
								en_RabbitState = enumRabbitState.STATE_FAINT;
								fTameDaley = 2.6f;
							}
					}
				
				// Only a real death lowers the rabbit count, counts as neutralized and gives a
				// coin.
				if(en_RabbitState == enumRabbitState.STATE_DEATH)
					{
						GameParameter.instace.iNumRabbitOnTheLevel--;
						GameParameter.instace.iNeutralizePabbits++;
						GameParameter.instace.iUpdateHut = 1;
						
						GameParameter.instace.iCoins++;
					}
			}
		
		}
	
	#endregion
	
}
