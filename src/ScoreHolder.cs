/*
 * Drives the score HUD: a yellow bar that shrinks as moves are spent, and three stars that are
 * lost at multiples of the level's record move count. Start reads the record for the selected
 * level and fills the bar. After that, UpdateMovements is passed the current move total, and when
 * a star is lost it may spray particles from that star through FallStar.
 */
using UnityEngine;

public class ScoreHolder : MonoBehaviour {
		
		
		public GameObject m_oYellowScoreBar;
		public GameObject m_oScoreMesh;
		
		public GameObject m_oStar1;
		public GameObject m_oStar2;
		public GameObject m_oStar3;
		
		public tk2dParticleSystemFloor m_oStarParticle;
		
		/// <summary>
		/// Move thresholds: up to the record keeps three stars, up to twice the record keeps two,
		/// and up to three times keeps one.
		/// </summary>
		private int m_iMoves1Star;
		private int m_iMoves2Star;
		private int m_iMoves3Star;
		
		/// <summary>
		/// Each star falls only once.
		/// </summary>
		private bool m_bStar1Fallen;
		private bool m_bStar2Fallen;
		private bool m_bStar3Fallen;
		
		/// <summary>
		/// The bar shrinks by this much per move and empties at four times the record.
		/// </summary>
		private float m_fStepValue;
		
		
		// Use this for initialization
		void Start ()
        {
			m_iMoves1Star = LevelsDefinitions.GetLevelRecordMovements(DataCache.getLevelSelected());
			m_iMoves2Star = LevelsDefinitions.GetLevelRecordMovements(DataCache.getLevelSelected()) * 2;
			m_iMoves3Star = LevelsDefinitions.GetLevelRecordMovements(DataCache.getLevelSelected()) * 3;
			
			m_oYellowScoreBar.transform.localScale = new Vector3(1,1,1);
			
			m_bStar1Fallen = false;
			m_bStar2Fallen = false;
			m_bStar3Fallen = false;
			
			// With a record of 10 the step is 0.025, so 20 moves leave the bar at half and 40
			// empty it.
			m_fStepValue = 1.0f/(m_iMoves1Star*4);
			
			
			
			m_oStar3.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOn");
			m_oStar2.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOn");
			m_oStar1.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOn");

			UpdateMovements();
		}
		
		public void UpdateMovements(int _iMoves = 0)
        {
			// Clamped to the range 0 to 1, so moves past the empty point do not give a negative
			// scale.
			float fNewScale = ((1.0f) - (_iMoves * 1.0f * m_fStepValue));
			if(fNewScale > 1.0f) fNewScale = 1.0f;
			else if(fNewScale < 0) fNewScale = 0;
			
			m_oYellowScoreBar.transform.localScale = new Vector3(fNewScale, 1, 1);
			
			// Each band sets the sprites of all three stars, so one band reached sets the whole
			// display. With a record of 10, 11–20 moves leave two stars, 21–30 leave one, and 31
			// or more leave none.
			if(_iMoves <= m_iMoves1Star)
			{
			}
			else if(_iMoves <= m_iMoves2Star)
			{
				if(!m_bStar3Fallen)
				{
					// The falling effect is skipped on slow devices; the sprite change still
					// happens.
					if(!DataCache.SLOW_DEVICE) FallStar(m_oStar3);
					
					m_oStar3.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOff");
					m_oStar2.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOn");
					m_oStar1.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOn");
					
					m_bStar3Fallen = true;
				}
			}
			else if(_iMoves <= m_iMoves3Star)
			{
				if(!m_bStar2Fallen)
				{
					if(!DataCache.SLOW_DEVICE) FallStar(m_oStar2);
					
					m_oStar3.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOff");
					m_oStar2.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOff");
					m_oStar1.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOn");
					
					m_bStar2Fallen = true;
				}
			}
			else
			{
				if(!m_bStar1Fallen)
				{
					if(!DataCache.SLOW_DEVICE) FallStar(m_oStar1);
					
					m_oStar3.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOff");
					m_oStar2.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOff");
					m_oStar1.GetComponent<tk2dSprite>().SetSprite("ScoreHudStarOff");
					
					m_bStar1Fallen = true;
				}
			}
		}
		
		public void FallStar(GameObject _oGameObject)
        {
			// The star's position relative to the particle system, nudged half a unit right and
			// down.
			Vector2 oVector2 = new Vector2(_oGameObject.transform.position.x - m_oStarParticle.transform.position.x + 0.5f , _oGameObject.transform.position.y - m_oStarParticle.transform.position.y - 0.5f);
			
			// Fifteen launch points in four rows around that spot: three at two units up, five at
			// one up, three level and four at one down, spread up to two units to either side.
			Vector2[] oNewVector2 = new Vector2[15];
			
			oNewVector2[0]  = new Vector2(oVector2.x     , oVector2.y + 2);
			
			oNewVector2[1]  = new Vector2(oVector2.x + 2 , oVector2.y + 2);
			
			oNewVector2[2]  = new Vector2(oVector2.x - 2 , oVector2.y + 2);
			
			oNewVector2[3]  = new Vector2(oVector2.x     , oVector2.y + 1);
			
			oNewVector2[4]  = new Vector2(oVector2.x + 1 , oVector2.y + 1);
			
			oNewVector2[5]  = new Vector2(oVector2.x - 1 , oVector2.y + 1);
			
			oNewVector2[6]  = new Vector2(oVector2.x + 2 , oVector2.y + 1);
			
			oNewVector2[7]  = new Vector2(oVector2.x - 2 , oVector2.y + 1);
			
			oNewVector2[8]  = new Vector2(oVector2.x     , oVector2.y    );
			
			oNewVector2[9]  = new Vector2(oVector2.x + 1 , oVector2.y    );
			
			oNewVector2[10] = new Vector2(oVector2.x - 1 , oVector2.y    );
			
			oNewVector2[11] = new Vector2(oVector2.x + 1 , oVector2.y - 1);
			
			oNewVector2[12] = new Vector2(oVector2.x - 1 , oVector2.y - 1);
			
			oNewVector2[13] = new Vector2(oVector2.x + 2 , oVector2.y - 1);
			
			oNewVector2[14] = new Vector2(oVector2.x - 2 , oVector2.y - 1);
			
			m_oStarParticle.LaunchWithPositionArray(oNewVector2);
		}

}
