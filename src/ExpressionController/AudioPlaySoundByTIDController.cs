/*
 * Plays a configured sound for the attacker or for one enemy. The sound id comes from the card
 * table when the unit id is at most 9999 and from the hero table above that, with AudioSoundType
 * choosing the field. IsValid and Execute repeat the same lookup: IsValid reports whether a
 * nonzero id with a BGETable row exists, and Execute plays that sound. Every path through Execute
 * ends the point with Stop.
 */
using UnityEngine;

namespace ExpressionController
{
    public class AudioPlaySoundByTIDController : BasePointController
    {
        AudioPlaySoundByTIDPoint m_point;

        public AudioPlaySoundByTIDController(BasePoint _data, BaseExpressionController _expController,
            BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (AudioPlaySoundByTIDPoint)m_data;
        }

        public override bool IsValid()
        {
            uint uid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            // Units are found through CharacterMgr, not through m_expController.GetObjById as in
            // the animation controller.
            GameObject character_go = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(uid);

            if (null == character_go)
            {
                return false;
            }
            Character _character = character_go.GetComponent<Character>();
            if (null == _character)
            {
                return false;
            }
            uint bgeTid = 0;


            // This switch must stay identical to the one in Execute; otherwise IsValid accepts
            // points that play nothing or rejects points that would play.
            switch (m_point.AudioSoundType)
            {
                // For heroes, types 1, 3, 4 and 5 give 0. Types 6 and 7 read the hero table
                // whatever the id, and any type outside 1 to 8 gives 0; an id of 0 makes the point
                // invalid.
                case 1: // AUDIO_SOUND_1, //卡牌出招音效，角色咏唱音效
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiAttackBge : 0;
                    break;
                case 2: // AUDIO_SOUND_2, //轻受击音效，中受击音效
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiHitBge : HeroTable.Get(_character.Tid).m_uiMediumHitBge;
                    break;
                case 3: // AUDIO_SOUND_3, // 死亡剧情语音 Card判断有没有 Hero暂时没有
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiDeathBge : 0;
                    break;
                case 4: // AUDIO_SOUND_4, //入场卡牌语音 Hero暂时没有
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiPlaceBge : 0;
                    break;
                case 5: // AUDIO_SOUND_5, //卡牌剧情语音 Hero暂时没有
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiSuccessBge : 0;
                    break;
                case 6: // AUDIO_SOUND_6, //重受击音效
                    bgeTid = HeroTable.Get(_character.Tid).m_uiStrongHitBge;
                    break;
                case 7: // AUDIO_SOUND_7, //轻伤害音效
                    bgeTid = HeroTable.Get(_character.Tid).m_uiWeakHitBge;
                    break;
                case 8: // AUDIO_SOUND_8,  //武器音效
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiWeaponBge : HeroTable.Get(_character.Tid).m_uiWeaponBge;
                    break;
                default:
                    break;
            }
            if (bgeTid==0)
            {
                return false;
            }
            // A nonzero id is valid only if BGETable has a row for it.
            BGETable _bgetable = BGETable.Get(bgeTid);
            if (_bgetable == null)
            {
                return false;
            }
            return true;
        }

        protected override void Execute()
        {
            uint uid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject character_go = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(uid);
            if (null == character_go)
            {
                Stop();
                return;
            }
            Character _character = character_go.GetComponent<Character>();
            if (null == _character)
            {
                Stop();
                return;
            }
            uint bgeTid = 0;
            switch (m_point.AudioSoundType)
            {
                case 1: // AUDIO_SOUND_1, //卡牌出招音效，角色咏唱音效
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiAttackBge : 0;                  
                    break;
                case 2: // AUDIO_SOUND_2, //轻受击音效，中受击音效
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiHitBge : HeroTable.Get(_character.Tid).m_uiMediumHitBge;
                    break;
                case 3: // AUDIO_SOUND_3, // 死亡剧情语音 Card判断有没有 Hero暂时没有
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiDeathBge : 0;
                    break;
                case 4: // AUDIO_SOUND_4, //入场卡牌语音 Hero暂时没有
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiPlaceBge : 0;
                    break;
                case 5: // AUDIO_SOUND_5, //卡牌剧情语音 Hero暂时没有
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiSuccessBge : 0;
                    break;
                case 6: // AUDIO_SOUND_6, //重受击音效
                    bgeTid = HeroTable.Get(_character.Tid).m_uiStrongHitBge;
                    break;
                case 7: // AUDIO_SOUND_7, //轻伤害音效
                    bgeTid = HeroTable.Get(_character.Tid).m_uiWeakHitBge;
                    break;
                case 8: // AUDIO_SOUND_8,  //武器音效
                    bgeTid = _isCard(uid) ? CardTable.Get(_character.Tid).m_uiWeaponBge : HeroTable.Get(_character.Tid).m_uiWeaponBge;
                    break;
                default:
                    break;
            }


            if (bgeTid == 0)
            {
                Stop();
                return;
            }
            BGETable _bgetable = BGETable.Get(bgeTid);
            if (_bgetable == null)
            {
                Stop();
                return;
            }

            bool _isMy = true;
            // The entry keyed 999999 holds IsMy for the expression; when it is absent, _isMy stays
            // true.
            CommandAttribute _ctr = m_expController.GetParameter(999999);//999999 我的belong
            if (_ctr != null)
            {
                _isMy = _ctr.IsMy;
            }
           

            // Plays by table id, so the checks above only guard against ids of 0 or ids with no
            // BGETable row.
            SingletonComponent<AudioManager>.GetInstance().PlaySound(bgeTid, true, _isMy);

            Stop();
        }

        /// <summary>
        /// Ids up to 9999 count as cards and larger ones as heroes: 9999 is a card and 10000 a
        /// hero.
        /// </summary>
        private bool _isCard(uint _id) {
            if (_id > 9999)
            {
                return false;            
            }
            return true;       
        }
        
    }








}
