using UnityEngine;


/// <summary>
/// Sprite effect object that plays one tk2d clip and, for most clips, destroys its own GameObject
/// when the clip completes.
/// </summary>
public class FXAnimationPrefab : MonoBehaviour {

	/// <summary>
	/// Damage passed to PlayAnimMagic, held until the projectile lands so EndMagic can report it to
	/// the player controller.
	/// </summary>
	int m_iValue;

	#region FUNCIONS PADRÓ

		// Use this for initialization
		void Start () {
		
		}

	#endregion


	#region CUSTOM FUNCTIONS

		public void PlayDefense1()
		{
			// Stopping first makes the defence clip restart from its first frame even if it is
			// already playing.
			GetComponent<tk2dSpriteAnimator>().Stop();
			GetComponent<tk2dSpriteAnimator>().Play("Defense_FX");
			// Alpha 0.75 leaves the effect slightly see-through; the defence and curse effects set
			// no completion handler, so they stay until something else removes them.
			GetComponent<tk2dSprite>().color = new Color (1f,1f,1f,0.75f);
		}

		public void PlayDefense2()
		{
			GetComponent<tk2dSpriteAnimator>().Stop();
			GetComponent<tk2dSpriteAnimator>().Play("DefenseB_FX");
			GetComponent<tk2dSprite>().color = new Color (1f,1f,1f,0.75f);
		}

		public void PlayDefense3()
		{
			GetComponent<tk2dSpriteAnimator>().Stop();
			GetComponent<tk2dSpriteAnimator>().Play("DefenseC_FX");
			GetComponent<tk2dSprite>().color = new Color (1f,1f,1f,0.75f);
		}


		public void PlayCurse()
		{
			GetComponent<tk2dSpriteAnimator>().Play("Curse_FX");
			GetComponent<tk2dSprite>().color = new Color (1f,1f,1f,0.75f);
		}

		public void PlayAnimHeal(string _sAnimation)
		{
			GetComponent<tk2dSpriteAnimator>().Play(_sAnimation);
			// Assigning with = replaces any earlier handler, so only the last Play call decides
			// what happens when the clip ends.
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación par el Ataque Físico
		public void PlayAnim(string _sAnimation)
		{
			GetComponent<tk2dSpriteAnimator>().Play(_sAnimation);
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = SecondCallPhysicDelegate;
		}

		// Funcion que ejecuta la animación para el Ataque Mágico
		public void PlayAnimMagic(string _sAnimation,int _iDamage)
		{
			m_iValue = _iDamage;
			GetComponent<tk2dSpriteAnimator>().Play(_sAnimation);
			// The magic attack runs in three stages: this cast clip, then a projectile flight,
			// then an explosion that destroys the object.
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = SecondPartMagicDelegate;
		}

		// Funcion que ejecuta la animación de muerte
		public void PlayAnimDead()
		{
			GetComponent<tk2dSpriteAnimator>().Play("Dead_FX");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}
		
		// Funcion que ejecuta la animación del ataque del enemigo
		public void PlayAnimEnemyAttack()
		{
			int _iRandomNumber;
			// The sum of the two random values selects a case from 0 to 8; any sum outside that
			// range matches no case and plays no new clip.
			_iRandomNumber = DataCache.getRandomClass().GetRandom0_5() + DataCache.getRandomClass().GetRandom0_3();

			switch (_iRandomNumber) 
			{
			case 0:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackBite");
				break;
			case 1:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackBiteB");
				break;
			case 2:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackClaw");
				break;
			case 3:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackClawB");
				break;
			case 4:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackHack");
				break;
			case 5:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackExplosion");
				break;
			case 6:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackExplosionB");
				break;
			case 7:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackProyectile");
				break;
			case 8:
				GetComponent<tk2dSpriteAnimator>().Play("EnemyAttackSlice");
				break;
			}

			// Set after the switch so that whichever attack clip was chosen, the object is
			// destroyed when it ends.
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de Hint
		public void PlayHint()
		{
			GetComponent<tk2dSpriteAnimator>().Play("JewelHint");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de la particula de Curacion,liberar magia, fallar ataque
		public void PlayParticleNormal()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ParticleEffect1");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de la particula cuando falla un ataque
		public void PlayParticleFall()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ParticleEffect2");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento FUEGO
		public void PlayFireA()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalFireA");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento FUEGO
		public void PlayFireB()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalFireB");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento FUEGO
		public void PlayFireC()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalFireC");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}








		// Funcion que ejecuta la animación de los hechizos del elemento AIRE
		public void PlayAirA()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalAirA");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}	

		// Funcion que ejecuta la animación de los hechizos del elemento AIRE
		public void PlayAirB()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalAirB");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento AIRE
		public void PlayAirC()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalAirC");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}






		// Funcion que ejecuta la animación de los hechizos del elemento AGUA
		public void PlayWaterA()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalWaterA");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento AGUA
		public void PlayWaterB()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalWaterB");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento AGUA
		public void PlayWaterC()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalWaterC");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}




		// Funcion que ejecuta la animación de los hechizos del elemento TIERRA
		public void PlayEarthA()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalEarthA");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento TIERRA
		public void PlayEarthB()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalEarthB");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}

		// Funcion que ejecuta la animación de los hechizos del elemento TIERRA
		public void PlayEarthC()
		{
			GetComponent<tk2dSpriteAnimator>().Play("ElementalEarthC");
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
		}
	#endregion

	#region DELEGATES

		// Funcion que destruye la animación
		private void CompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{
			// Destroys the whole GameObject, not just this component, so every sprite and
			// component on it goes with it.
			Destroy(gameObject);
		}

		// Funcion que destruye la animación
		private void SecondCallPhysicDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{
			Destroy(gameObject);
		}

		private void SecondPartMagicDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{
			// Stopped before the projectile clip so the cast clip cannot finish again and trigger
			// this handler a second time.
			GetComponent<tk2dSpriteAnimator>().Stop();

			// The 0 result plays the first projectile clip and every other value plays the C
			// variant.
			int _iNum = DataCache.getRandomClass().GetRandom0_1();

			if(_iNum==0)
			{
				GetComponent<tk2dSpriteAnimator>().Play("MagicAttackProj_FX");
			}
			else
			{
				GetComponent<tk2dSpriteAnimator>().Play("MagicAttackProjC_FX");
			}


			
			// Only x is taken from the enemy; y and z keep the current values, so the projectile
			// flies horizontally.
			var m_tProperty = new PositionTweenProperty(new Vector3(DataCache.getEnemyController().gameObject.transform.position.x,
			                                                        gameObject.transform.position.y,
			                                                        gameObject.transform.position.z), false, false);

			var m_Config = new GoTweenConfig();
			m_Config.setEaseType(GoEaseType.Linear);
			m_Config.addTweenProperty(m_tProperty);

			// Flight lasts 0.10 seconds; the explosion starts only when the tween completes.
			var m_Tween = new GoTween(transform, 0.10f, m_Config, _tween => EndMagic());
			Go.addTween(m_Tween);
			
		}


		private void EndMagic()
		{
			GetComponent<tk2dSpriteAnimator>().Stop();

			int _iNum = DataCache.getRandomClass().GetRandom0_2();
			
			if(_iNum==0)
			{
				GetComponent<tk2dSpriteAnimator>().Play("MagicAttackExp_FX");
			}
			else if(_iNum==1)
			{
				GetComponent<tk2dSpriteAnimator>().Play("MagicAttackExpB_FX");
			}
			else
			{
				GetComponent<tk2dSpriteAnimator>().Play("MagicAttackExpC_FX");
			}
			
			// The explosion sets CompleteDelegate, so the object is destroyed only after this last
			// stage.
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = CompleteDelegate;
			// The stored damage is reported when the explosion starts, not after it finishes.
			DataCache.getPlayerController().MovementMagicFinish(m_iValue);

		}

	#endregion
	
}
