/*
 * Runs a stage's story dialogue with a talking character panel. Initialize picks the portrait and
 * first line by stage number, slides the panel into view and starts a chain of timed lines. Each
 * LaunchMessageN shows the next line and uses Invoke to queue either the following method or
 * StartStage after m_fDelayTime seconds, while m_iMessageNum counts the lines shown after the
 * first. TapStan lets a tap jump to the next line at once. Nothing here cancels a queued Invoke,
 * so every step checks the counter and a late timer call does nothing. The dialogue ends once,
 * through the m_bCanDoSomething latch, either by sliding the panel away or by having the map scene
 * controller launch the battle scene.
 */
using UnityEngine;

public class StanSpeak : MonoBehaviour
{
	public GameObject m_oStanMouth;

	public GameObject m_oStanHead;

	/// <summary>
	/// Extra portrait layer: stage 21 activates it and plays a candle clip on it, and stage 61
	/// gives it a static glasses sprite.
	/// </summary>
	public GameObject m_oStanAdditional;

	/// <summary>
	/// Hidden for stages 1 and 20. Nothing in this class turns it back on.
	/// </summary>
	public GameObject m_oStanEyes;

	public GameObject m_oMessage;

	/// <summary>
	/// Chooses how a tap-ended dialogue finishes: true goes through StartStage, false slides the
	/// panel away with RemoveStan. Timer-ended dialogues always go through StartStage.
	/// </summary>
	private bool m_bInit;

	/// <summary>
	/// Stage number that selects the portrait and the lines in every switch. Only the twelve values
	/// handled in Initialize produce text.
	/// </summary>
	private int m_iStage;

	/// <summary>
	/// Lines shown after the first. LaunchMessageN runs its body only when this equals N minus 2
	/// and then adds one, so each line appears once however it is reached. It starts at zero from
	/// the field default, and Initialize leaves it as it is.
	/// </summary>
	private int m_iMessageNum;

	/// <summary>
	/// One-shot latch: the first StartStage or RemoveStan to run clears it, and every later call
	/// becomes a no-op. Initialize does not set it back.
	/// </summary>
	private bool m_bCanDoSomething = true;

	/// <summary>
	/// Seconds each line stays on screen before the queued next step runs, unless a tap comes
	/// first.
	/// </summary>
	private float m_fDelayTime = 4.5f;

	/// <summary>
	/// Left empty; all setup happens in Initialize.
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// Must run before any line is shown, since it sets m_iStage, which every later switch reads.
	/// It shows the first line and queues the second, or for a one-line dialogue queues StartStage.
	/// For example, stage 1 shows its greeting and LaunchMessage2 runs 4.5 s later.
	/// </summary>
	public void Initialize(int _iStage, bool _bInit)
	{
		this.gameObject.SetActive(true);
		this.m_bInit = _bInit;
		this.m_iStage = _iStage;
		// Parks the panel 80 units below its resting spot, so that DisplayStan has a start point
		// and slides it up to y = 0.
		this.gameObject.transform.localPosition = new Vector3(0f, -80f, this.gameObject.transform.localPosition.z);
		bool bHasNextMessage = false;
		// The cases are exactly the union of the stages listed by IsMessageInitForLevel and
		// IsMessageEndForLevel. Any other stage sets no text, so whatever text the message object
		// already held stays, and StartStage is still queued after the delay.
		switch (this.m_iStage)
		{
		case 1:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanKing");
			this.m_oStanEyes.SetActive(false);
			// Every language except Spanish gets the English line.
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Hail! I am King Stanley!");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "Hola! Soy el rey Stanley!");
			}
			bHasNextMessage = true;
			break;
		case 20:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanKing");
			this.m_oStanEyes.SetActive(false);
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "You've disposed of those Goblins properly enough.");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "Buen trabajo con esos trasgos!");
			}
			bHasNextMessage = true;
			break;
		case 21:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanCave");
			this.m_oStanAdditional.SetActive(true);
			// Plays the looping candle clip by name, so it needs a clip of that name in the
			// animator's library.
			this.m_oStanAdditional.GetComponent<tk2dSpriteAnimator>().Play("StanCandle");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Aye! I saw some knight passed through here not too long ago.");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "¡Hey! Hace no mucho tiempo vi a un caballero pasar por aquí.");
			}
			bHasNextMessage = true;
			break;
		case 41:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanMountain");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Hmm? Oh, whacha want? You came out of them mines?");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "¿Hmm? Oh, ¿Quien eres? ¿Has salido de las minas?");
			}
			bHasNextMessage = true;
			break;
		case 61:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanHauntedVillage");
			// The animator is turned off before SetSprite, so a running clip cannot replace the
			// static glasses frame.
			this.m_oStanAdditional.GetComponent<tk2dSpriteAnimator>().enabled = false;
			this.m_oStanAdditional.GetComponent<tk2dSprite>().SetSprite("StanHauntedVillageGlasses");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Would you kindly stay awhile and listen. The town of Folly has been claimed by the undead and its ilk.");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "Se amable y escuchame un momento. La ciudad de locura ha sido reclamada por los no muertos.");
			}
			bHasNextMessage = true;
			break;
		case 81:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanSwamp");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Greetings, good fellow.  I am Sir Stanfield. At your service! If you'll be at mine.");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "Hola amiguete. Soy Sir Stanfield. ¡A su servicio! Si tu lo estas al mio.");
			}
			bHasNextMessage = true;
			break;
		case 101:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanSewers");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Hail Adventurer! You are looking for a noble Knight? Oh, yes yes, that is me!");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "¡Saludos Aventurero! ¿Estás buscando un noble caballero? Oh, si si, ¡Ese soy yo!");
			}
			// Stage 101 is the only dialogue with one line, so it queues StartStage directly
			// instead of LaunchMessage2.
			bHasNextMessage = false;
			break;
		case 121:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanDungeon");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Fascinating! I've never seen someone burst out of the toilet before. Welcome to \"Dr. Frank And Steins Amazing Emporium\",");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "Fascinante! Nunca habia visto a nadie saliendo del aseo. Bienvenido al \"Increible emporio del Dr. Frank y Steins\",");
			}
			bHasNextMessage = true;
			break;
		case 141:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanCastle");
			if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oMessage, "Greetings, Knight of the South. I am Lord Stoik, Warden of this castle. Or at least I was.");
			}
			else
			{
				Helpers.SetText(this.m_oMessage, "Saludos, Caballero del sur. Soy Lord Stoik, Guardián de este castillo. O al menos lo era.");
			}
			bHasNextMessage = true;
			break;
		case 160:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanCastle");
			// Stages 160, 161 and 200 have English text only and ignore the language setting.
			Helpers.SetText(this.m_oMessage, "I am greatly in your debt! You have saved my Kingdom from possible, but unlikely, doom! As King,");
			bHasNextMessage = true;
			break;
		case 161:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanDesert");
			Helpers.SetText(this.m_oMessage, "Peace be with you, wanderer. You may call me St. Lawrenece. I was sent to look find one from the South.");
			bHasNextMessage = true;
			break;
		case 200:
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanTemple");
			Helpers.SetText(this.m_oMessage, "Mortal, you have come from a land far from here to help us. There is no better way of saying thank you than");
			bHasNextMessage = true;
			break;
		}
		// Stop before Play restarts the talking clip from its first frame even when the same clip
		// is already running.
		this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
		this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		this.DisplayStan();
		if (bHasNextMessage)
		{
			// Invoke finds the method by its name string, so renaming any LaunchMessageN or
			// StartStage must be matched in these strings.
			base.Invoke("LaunchMessage2", this.m_fDelayTime);
		}
		else
		{
			base.Invoke("StartStage", this.m_fDelayTime);
		}
	}

	/// <summary>
	/// Shows the second line, and its return value tells TapStan whether that line ends the
	/// dialogue. The timer from Initialize and a tap both arrive here. Trace for stage 1: a tap at
	/// 1 s runs this with the counter at 0 and shows line two. It sets the counter to 1 and queues
	/// LaunchMessage3 for 5.5 s. At 4.5 s the timer call from Initialize finds the counter at 1 and
	/// shows nothing.
	/// </summary>
	private bool LaunchMessage2()
	{
		if (this.m_iMessageNum == 0)
		{
			this.m_iMessageNum++;
			// In this method bHasNextMessage chains to LaunchMessage3 and bEndsDialogue ends the
			// dialogue through StartStage. If neither is set, as for stage 161 and for any stage with
			// no case here, nothing is scheduled. The dialogue then stays on screen until a tap.
			bool bHasNextMessage = false;
			bool bEndsDialogue = false;
			// Stage 101 has no case here. A tap reaching it only moves the counter and restarts
			// the mouth, while the StartStage queued by Initialize still ends the dialogue.
			switch (this.m_iStage)
			{
			case 1:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Odd things are happening in my Kingdom and I could use some more help!");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Están pasando cosas extrañas en mi reino, necesito algo de ayuda!");
				}
				bHasNextMessage = true;
				break;
			case 20:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Good riddance. I'd like to save the Kingdom is safe once more, but there is more to this story.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "A tomar viento. Me gustaria pensar que el reino ya está seguro, pero esto no ha terminado.");
				}
				bHasNextMessage = true;
				break;
			case 21:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "But these here mines are a dangerous sort, so ye best be careful now.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Pero estas minas son peligrosas, asi que ten cuidado ahora.");
				}
				bHasNextMessage = false;
				bEndsDialogue = true;
				break;
			case 41:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Well, color me shocked... A Knight?");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Bueno, me sorprende... ¿Un caballero?");
				}
				bHasNextMessage = true;
				break;
			case 61:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "The High Priest passed through here to uncover the problem, but there are too many enemies for me. I need your help.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "El alto sacerdote paso por aquí para ayudar con el problema, pero habian demasiados enemigos para mi. Necesito tu ayuda.");
				}
				bEndsDialogue = true;
				bHasNextMessage = false;
				break;
			case 81:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Welcome to Lake Mourning Glory. I am the noble keeper of these precious lands and will be your gracious guide.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Bienvenido al lago Mañanero. Soy el noble guardian de estas preciosas tierras y su amable guia.");
				}
				bHasNextMessage = true;
				break;
			case 121:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "My name is Stein. I am a scientist here with my partner Dr. Frank. Some call us mad, yes,");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Mi nombre es Stein. Yo y mi compañero el Dr. Frank y yo somos cientificos. Y si, algúnos nos llaman locos,");
				}
				bHasNextMessage = true;
				break;
			case 141:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I have been branded traitor by this Mad King and banished from this realm.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Este rey loco me han marcado como traidor y desterrado de este reino.");
				}
				bHasNextMessage = true;
				break;
			case 160:
				Helpers.SetText(this.m_oMessage, "I would reward you riches and a castle of your own! But alas, it seems our neighbors to the North");
				bHasNextMessage = true;
				break;
			case 161:
				// Sets the same portrait Initialize already set for stage 161.
				this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanDesert");
				Helpers.SetText(this.m_oMessage, "This is you, yes? Good, good. Strange times are amongst us. I need you help to discover why.");
				bHasNextMessage = false;
				break;
			case 200:
				this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanTemple");
				Helpers.SetText(this.m_oMessage, "I, King Stut, saying thank you with my own lips and nodding in your general direction with my own head.");
				bHasNextMessage = true;
				break;
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
			// bHasNextMessage is checked first. No stage sets both flags, so the order does not
			// change the outcome.
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage3", this.m_fDelayTime);
			}
			else if (bEndsDialogue)
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
		}
		// This value is read only by TapStan. True means the line just shown ends the dialogue, so
		// the tap finishes at once instead of waiting for the scheduled StartStage. This runs even
		// when the guard above skipped, so a late Invoke still computes it, and Invoke ignores it.
		switch (this.m_iStage)
		{
		case 1:
		case 20:
		case 41:
		case 81:
		case 121:
		case 141:
		case 160:
		case 200:
			return false;
		case 21:
		case 61:
		case 161:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Shows the third line. Stages 1, 81, 160 and 200 end here by queuing StartStage, and the
	/// others queue LaunchMessage4. It returns true for the ending stages, so a tap on them
	/// finishes the dialogue at once. The StartStage queued here then finds the latch cleared and
	/// does nothing.
	/// </summary>
	private bool LaunchMessage3()
	{
		if (this.m_iMessageNum == 1)
		{
			this.m_iMessageNum++;
			bool bHasNextMessage = false;
			switch (this.m_iStage)
			{
			case 1:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Thank you for volunteering for our new Hero-In-Training program!");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Gracias por ofrecerte voluntario al programa de entrenamiento!");
				}
				bHasNextMessage = false;
				break;
			case 20:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I've sent one of my finest Knights, Sir Pixelot, to the North. Reports how activity at an abandoned fortress to the far North.");
					// Only the English line for stage 20 shrinks the text mesh to 0.4 scale.
					// Nothing here restores it, so later lines keep that size.
					this.m_oMessage.GetComponent<tk2dTextMesh>().scale = new Vector3(0.4f, 0.4f, 0.4f);
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Envié a uno me mis mejores caballeros, Sir Pixelot, al norte. A Reportar la actividad en la fortaleza abandonada al norte.");
				}
				bHasNextMessage = true;
				break;
			case 41:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Nope, haven't seen one of thems 'round these parts.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "No, no he visto nada de eso por aquí.");
				}
				bHasNextMessage = true;
				break;
			case 81:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I dub you my squire!");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "¡Te nombro mi escudero!");
				}
				bHasNextMessage = false;
				break;
			case 121:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "but we all go a little mad sometimes. Oh, and I am particularly fond of red licorice.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "pero todos nos volvemos locos alguna vez. Oh, y estoy orgulloso de mi regaliz rojo.");
				}
				bHasNextMessage = true;
				break;
			case 141:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I pledge my sword to you if you seek to bring peace back to these lands.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Te prometo mi espada si usted le devuelve la paz a estas tierras.");
				}
				bHasNextMessage = true;
				break;
			case 160:
				Helpers.SetText(this.m_oMessage, "are having some trouble in paradise. On my behalf, go say hello!");
				bHasNextMessage = false;
				break;
			case 200:
				this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanTemple");
				Helpers.SetText(this.m_oMessage, "I know you must agree.");
				bHasNextMessage = false;
				break;
			}
			// A stage with no case here, such as 21 or 161 reached by further taps, falls to the
			// else branch and queues StartStage.
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage4", this.m_fDelayTime);
			}
			else
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		}
		// True only for the stages whose dialogue ended on this line, plus any unlisted stage.
		// Stages 20, 41, 121 and 141 continue.
		switch (this.m_iStage)
		{
		case 1:
		case 81:
		case 160:
		case 200:
			return true;
		case 20:
		case 41:
		case 121:
		case 141:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Shows the fourth line. Stage 20 ends here, while stages 41, 121 and 141 go on to
	/// LaunchMessage5. Any other stage reaching this by tap just queues StartStage.
	/// </summary>
	private bool LaunchMessage4()
	{
		if (this.m_iMessageNum == 2)
		{
			this.m_iMessageNum++;
			bool bHasNextMessage = false;
			switch (this.m_iStage)
			{
			case 20:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I need you to find him so he can tell you what is happenging. Good luck, adventurer!");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Necesito que le encuentres y que te informe de que está ocurriendo. ¡Buenas suerte, aventurero!");
				}
				bHasNextMessage = false;
				break;
			case 41:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "There is a priest up north over them mountains.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Hay un sacerdote mas allá de las montañas.");
				}
				bHasNextMessage = true;
				break;
			case 121:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Oh, yes, yes, you will do nicely! You see, some of our pet projects have gotten loose in the lab!");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Oh, si, si, ¡lo harás bien! Mira, algunos de nuestros proyectos mascotas se han perdido por el laboratorio.");
				}
				bHasNextMessage = true;
				break;
			case 141:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I have made many mistakes in my time, but I pray this won't be one of them.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "He cometido muchos errores en mi vida, pero rezo para que este no sea uno de ellos.");
				}
				bHasNextMessage = true;
				break;
			}
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage5", this.m_fDelayTime);
			}
			else
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		}
		// Stage 20 returns true because its dialogue ended on this line. The three continuing
		// stages return false.
		switch (this.m_iStage)
		{
		case 20:
			return true;
		case 41:
		case 121:
		case 141:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Shows the fifth line. Stage 141 ends here, while stages 41 and 121 go on to LaunchMessage6.
	/// </summary>
	private bool LaunchMessage5()
	{
		if (this.m_iMessageNum == 3)
		{
			this.m_iMessageNum++;
			bool bHasNextMessage = false;
			switch (this.m_iStage)
			{
			case 41:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "I'll lead you there if you can keep us safe.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Te llevaré allí si puedes mantenernos a salvo.");
				}
				bHasNextMessage = true;
				break;
			case 121:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Obviously, I had to hide in the restroom to stay safe.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Obviamete, he tenido que esconderme en el baño para mantenerme a salvo.");
				}
				bHasNextMessage = true;
				break;
			case 141:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Only a hero can stop this evil. A lone knight by the name Sir Pixelot came before you but I fear he was outmatched.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Solo un heroe puede detener este mal. Un solitario heroe llamado Sir Pixelot vino antes que tu pero temo de que halla desaparecido.");
				}
				bHasNextMessage = false;
				break;
			}
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage6", this.m_fDelayTime);
			}
			else
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		}
		// Here the default is false, so taps on a stage whose dialogue already ended earlier
		// report no ending and only play the click.
		switch (this.m_iStage)
		{
		case 41:
		case 121:
			return false;
		case 141:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Shows the sixth line. Stage 41 ends here after six lines in all, and stage 121 goes on to
	/// LaunchMessage7.
	/// </summary>
	private bool LaunchMessage6()
	{
		if (this.m_iMessageNum == 4)
		{
			this.m_iMessageNum++;
			bool bHasNextMessage = false;
			switch (this.m_iStage)
			{
			case 41:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "We can head east up Mt. Nippy or north through Fire Mountain.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Nos podemos dirigir al este por el Monte Nippy o hacia el norte a traves de la Montaña de fuego.");
				}
				bHasNextMessage = false;
				break;
			case 121:
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "A Knight? I've heard that a knight came through this way to find my master, the Ghost King of the North.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "¿Un caballero? Escuché de un caballero que buscaba a mi maestro, el Rey fantasma del norte.");
				}
				bHasNextMessage = true;
				break;
			}
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage7", this.m_fDelayTime);
			}
			else
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		}
		// True for stage 41, whose dialogue ended on this line. Stage 121 still has two lines to
		// go.
		switch (this.m_iStage)
		{
		case 41:
			return true;
		case 121:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Shows the seventh line, which only stage 121 has. Any other stage reaching this by tap gets
	/// StartStage queued and no new text.
	/// </summary>
	private bool LaunchMessage7()
	{
		if (this.m_iMessageNum == 5)
		{
			this.m_iMessageNum++;
			bool bHasNextMessage = false;
			if (this.m_iStage == 121)
			{
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "It is my pets that are helping reclaim his lands to the south! Perhaps you have met some of them.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "¡Tal vez coincidiese con algunas de mis mascotas en el sur! Algunas andan aún por aquí.");
				}
				bHasNextMessage = true;
			}
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage8", this.m_fDelayTime);
			}
			else
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		}
		// Always false, since no dialogue ends on the seventh line.
		return false;
	}

	/// <summary>
	/// Shows stage 121's eighth and last line, then queues StartStage, because bHasNextMessage is
	/// never set to true here.
	/// </summary>
	private bool LaunchMessage8()
	{
		if (this.m_iMessageNum == 6)
		{
			this.m_iMessageNum++;
			bool bHasNextMessage = false;
			if (this.m_iStage == 121)
			{
				if (DataCache.m_eLanguageSelected != SystemLanguage.Spanish)
				{
					Helpers.SetText(this.m_oMessage, "Help me cross the lab and I'll get you to his castle.");
				}
				else
				{
					Helpers.SetText(this.m_oMessage, "Ayudame a cruzar el laboratorio y te llevaré hasta el castillo.");
				}
				bHasNextMessage = false;
			}
			if (bHasNextMessage)
			{
				base.Invoke("LaunchMessage9", this.m_fDelayTime);
			}
			else
			{
				base.Invoke("StartStage", this.m_fDelayTime);
			}
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanMouth.GetComponent<tk2dSpriteAnimator>().Play("MouthAnimationLong");
		}
		// Always true, so a tap here ends stage 121's dialogue at once.
		return true;
	}

	/// <summary>
	/// Ends the dialogue at most once, guarded by the latch. Inside a game scene it only slides the
	/// panel away. Elsewhere it has the map scene controller start the battle scene and leaves the
	/// panel where it is.
	/// </summary>
	private void StartStage()
	{
		if (this.m_bCanDoSomething)
		{
			if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
			{
				this.RemoveStan();
			}
			else
			{
				DataCache.getMapSceneController().LaunchBattleScene();
			}
			// Clearing the latch makes every StartStage still queued from earlier lines, and any
			// later tap ending, do nothing.
			this.m_bCanDoSomething = false;
		}
	}

	/// <summary>
	/// Slides the panel from y = -80, set by Initialize, up to y = 0 over 0.2 s. The z value is
	/// kept, and the false flag makes the target an absolute position.
	/// </summary>
	private void DisplayStan()
	{
		// Go.defaultEaseType is static, so linear stays the default ease for tweens created after
		// this call too.
		Go.defaultEaseType = GoEaseType.Linear;
		GoTween tween = new GoTween(this.gameObject.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0f, 0f, this.gameObject.transform.localPosition.z), false));
		Go.addTween(tween);
	}

	/// <summary>
	/// Slides the panel back down to y = -80 over 0.2 s, once only, and clears the same latch
	/// StartStage uses. It does not deactivate the object; the next Initialize does SetActive(true)
	/// again.
	/// </summary>
	private void RemoveStan()
	{
		if (this.m_bCanDoSomething)
		{
			Go.defaultEaseType = GoEaseType.Linear;
			GoTween tween = new GoTween(this.gameObject.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(0f, -80f, this.gameObject.transform.localPosition.z), false));
			Go.addTween(tween);
			this.m_bCanDoSomething = false;
		}
	}

	/// <summary>
	/// True for the stages whose dialogue plays before the stage starts: 1, 21 and every 20th stage
	/// up to 161. These are the opening-dialogue cases in Initialize.
	/// </summary>
	public static bool IsMessageInitForLevel(int _iStage)
	{
		switch (_iStage)
		{
		case 1:
		case 21:
		case 41:
		case 61:
		case 81:
		case 101:
		case 121:
		case 141:
		case 161:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True only for stages 20, 160 and 200, the stages whose dialogue is handled as an ending.
	/// Together with IsMessageInitForLevel it covers every stage that has text.
	/// </summary>
	public static bool IsMessageEndForLevel(int _iStage)
	{
		switch (_iStage)
		{
		case 20:
		case 160:
		case 200:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Advances the dialogue one line early. Once m_iMessageNum passes 6, no case matches and
	/// bDialogueEnded stays false. The tap then only plays the click sound.
	/// </summary>
	private void TapStan()
	{
		bool bDialogueEnded = false;
		// The counter equals N minus 2 for the method called, so the guard in each LaunchMessageN
		// always passes on a tap. The earlier timer call for the same step then finds the counter
		// moved and is skipped.
		switch (this.m_iMessageNum)
		{
		case 0:
			bDialogueEnded = this.LaunchMessage2();
			break;
		case 1:
			bDialogueEnded = this.LaunchMessage3();
			break;
		case 2:
			bDialogueEnded = this.LaunchMessage4();
			break;
		case 3:
			bDialogueEnded = this.LaunchMessage5();
			break;
		case 4:
			bDialogueEnded = this.LaunchMessage6();
			break;
		case 5:
			bDialogueEnded = this.LaunchMessage7();
			break;
		case 6:
			bDialogueEnded = this.LaunchMessage8();
			break;
		}
		// True means the line just shown was the last one. The dialogue ends now instead of
		// waiting out the delay.
		if (bDialogueEnded)
		{
			if (this.m_bInit)
			{
				this.StartStage();
			}
			else
			{
				// With m_bInit false, the panel slides away without launching the battle scene.
				// Because RemoveStan clears the latch, the StartStage already queued for this line
				// then does nothing.
				this.RemoveStan();
			}
		}
		// The click sound plays on every tap, including taps after the dialogue has ended.
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
	}
}
