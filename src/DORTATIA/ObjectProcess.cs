/*
 * Runs the action processing for one Unity GameObject. It keeps a queue of ProcessBlock sequence
 * blocks, started one at a time and advanced in FixedUpdate, and a list of IGameAction immediate
 * actions (buffs and debuffs) ticked every frame in Update. A third passive list is only stored
 * and queried. AddSequenceGameAction drops queued blocks of the same OBJECT_STATE, enqueues the
 * new block and starts the head block if nothing is running; when a running block's Run returns
 * false, it is ended and destroyed and the next queued block begins. The clearing methods mostly
 * zero delayTime on matched buffs and leave them in the list, and only SetStealBuff removes
 * entries itself. The lists are created in Start or Init, so other calls need one of those to have
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
	public class ObjectProcess : MonoBehaviour
	{

		/// <summary>
		/// CharObject 에 Monster 에 모두 공통 적용되어지는 process를 관리하는 Comp입니다.
		/// 
		/// SequenceProcess는 지정된 명령어 set에 대한 행동을 관리하는 process입니다. ex) idle, run, battle 
		/// 하나의 process가 끝나면 다음 명령어 set을 실행합니다.
		/// 
		/// ImmediateProcess는 지정된 idle, run, battle 행동을 실행하더라도 항시 실행되어져야하는 buff, debuff 같은 효과를 
		/// 관리하는 process입니다.
		/// 
		/// 유니티 Corutine은 중단하는방법이 없기때문에, ProcessBlock 이라는 개념을 갖습니다.
		/// </summary>

		
		private BaseObject _baseObject;
		private ObjectSkillSlot _skillSlot;
		private ObjectAnimation _ani;
		private ObjectSkill _skill;

		/// <summary>
		/// Pending sequence blocks in start order, with index 0 next. A block is taken out of this
		/// list when it becomes _currentProcessBlock, so the running block is never also queued.
		/// </summary>
		private List<ProcessBlock> _baseSequenceProcessState = null;
		/// <summary>
		/// The single running sequence block, or null when none is running.
		/// </summary>
		private ProcessBlock _currentProcessBlock = null;
		/// <summary>
		/// Active buffs and debuffs ticked by ImmediateProcess. Entries leave when their Run
		/// returns false or when SetStealBuff takes them.
		/// </summary>
		private List<IGameAction> _baseImmediateProcessState = null;
		/// <summary>
		/// Passive actions are only added and looked up here; they are never ticked or removed.
		/// </summary>
		private List<IGameAction> _basePassiveProcessState = null;
		
		private	CharacterObject							_charObject;
		private	MonsterObject							_monObject;
		/// <summary>
		/// Shared result list for SetStealBuff. Each call clears and refills it, so a caller
		/// holding an earlier result sees it change.
		/// </summary>
		private List<GameActionBuffBase> _returnBuffList = null;

		void Awake()
		{
			// Created in Awake rather than Start, so SetStealBuff can use it before Start has run.
			_returnBuffList = new List<GameActionBuffBase>();
		}
		void Start ()
		{

			_baseObject = GetComponent<BaseObject>();
			_skillSlot = this.GetComponent<ObjectSkillSlot>();
			_ani = this.GetComponent<ObjectAnimation>();
			_skill = this.GetComponent<ObjectSkill>();
			
			if( _baseSequenceProcessState == null )
			{
				_baseSequenceProcessState = new List<ProcessBlock>();
			}
			
			if( _baseImmediateProcessState == null )
			{
				_baseImmediateProcessState = new List<IGameAction>();
			}

			if (_basePassiveProcessState == null)
			{
				_basePassiveProcessState = new List<IGameAction>();
			}
		}

		public List<IGameAction> GetImmediateProcess()
		{
			return _baseImmediateProcessState;
		}
		
		/// <summary>
		/// Repeats Start's setup so the component can be used before Unity calls Start. Lists that
		/// already exist are kept, so calling it again does not drop queued blocks or active buffs.
		/// </summary>
		public void Init()
		{
			_baseObject = GetComponent<BaseObject>();
			_skillSlot = this.GetComponent<ObjectSkillSlot>();
			_ani = this.GetComponent<ObjectAnimation>();
			_skill = this.GetComponent<ObjectSkill>();

			if (_baseSequenceProcessState == null)
			{
				_baseSequenceProcessState = new List<ProcessBlock>();
			}

			if (_baseImmediateProcessState == null)
			{
				_baseImmediateProcessState = new List<IGameAction>();
			}

			if (_basePassiveProcessState == null)
			{
				_basePassiveProcessState = new List<IGameAction>();
			}
		}
		
		void Update()
		{	
			// Buffs advance once per rendered frame, independently of the sequence blocks.
			ImmediateProcess();
		}	

		void FixedUpdate()
		{	
			// Sequence blocks advance on the physics step; inside FixedUpdate, Time.deltaTime
			// returns the fixed timestep.
			SequenceProcess();
		}	
		
		/// <summary>
		/// Ends, removes and destroys queued blocks whose Type matches inputstate; the running
		/// block is not touched. AddSequenceGameAction uses this so that a new block replaces
		/// queued blocks of the same state.
		/// </summary>
		void FindProcessBlockRemove(OBJECT_STATE inputstate)
		{
			for(int i = 0; i < _baseSequenceProcessState.Count; ++i)
			{
				if(_baseSequenceProcessState[i] == null)
					continue;
					
				ProcessBlock ingstate = _baseSequenceProcessState[i];
				if(ingstate.Type ==  inputstate)
				{
					ingstate.End();
					_baseSequenceProcessState.RemoveAt(i);
					// Destroy is deferred to the end of the frame, after End has already run on
					// the block.
					Destroy(ingstate);
				}
			}
		}

		/// <summary>
		/// Unlike FindProcessBlockRemove, this also targets the running block and calls End on
		/// nothing. Because ProcessBlock is a Unity object, once the deferred Destroy completes,
		/// _currentProcessBlock compares equal to null. SequenceProcess then starts the next queued
		/// block even though the field was never cleared.
		/// </summary>
		public void RemoveTargetProcessState(OBJECT_STATE TargetState)
		{
			if (_currentProcessBlock != null)
			{
				if (_currentProcessBlock.Type == TargetState)
					Destroy(_currentProcessBlock);
			}

			int i = 0;
			for (i = 0; i < _baseSequenceProcessState.Count; ++i)
			{
				if (_baseSequenceProcessState[i] == null)
					continue;

				ProcessBlock ingstate = _baseSequenceProcessState[i];
				if (ingstate.Type == TargetState)
				{
					_baseSequenceProcessState.RemoveAt(i);
					Destroy(ingstate);
				}
			}

		}

		/// <summary>
		/// Returns false only for null input. The order matters: same-type queued blocks are
		/// removed first, then the block is appended, then ProcessCurrentBlock starts it at once if
		/// nothing is running. Example: with Battle running and a Run block queued, adding another
		/// Run ends the queued Run and puts the new one at the tail.
		/// </summary>
		public bool AddSequenceGameAction(ProcessBlock inputBlock )
		{
			if (inputBlock == null)
				return false;
			FindProcessBlockRemove(inputBlock.Type);
			
			// Records this component as the block's owner before the block can be started.
			inputBlock._parent = this;
			_baseSequenceProcessState.Add(inputBlock);	
			
			ProcessCurrentBlock();
			
			return true;
		}
		
		/// <summary>
		/// Returns false for null input or for an object inactive in the hierarchy, because Unity
		/// cannot start coroutines on an inactive GameObject. With successFlag true, the start and
		/// keep FX play and the action joins the tick list. With false, only the start FX plays and
		/// the action is never ticked here, so its Run and Final are not reached from this
		/// component.
		/// </summary>
		public bool AddImmediateGameAction(IGameAction inputAction, bool successFlag = true )
		{
			if( inputAction == null )
				return false;
			
			if (!gameObject.activeInHierarchy)
				return false;
			
			if (successFlag)
			{
				StartCoroutine(inputAction.Play_StartFX());
				/// keep fx 
				StartCoroutine(inputAction.Play_KeepFX());
				_baseImmediateProcessState.Add(inputAction);
			}
			else
			{
				StartCoroutine(inputAction.Play_StartFX());
			}
			
			return true;
		}

		/// <summary>
		/// Same as the failed branch of AddImmediateGameAction: only the start FX plays and nothing
		/// is stored.
		/// </summary>
		public bool AddImmediateGameAction_OnlyEffect(IGameAction inputAction)
		{
			if (inputAction == null)
				return false;

			if (!gameObject.activeInHierarchy)
				return false;

			StartCoroutine(inputAction.Play_StartFX());

			return true;
		}

		/// <summary>
		/// No activity check and no FX; passives are stored only for IsPassive and GetPassive.
		/// </summary>
		public bool AddPassiveGameAction(IGameAction inputAction)
		{
			if (inputAction == null)
				return false;

			_basePassiveProcessState.Add(inputAction);
			return true;
		}
		
		/// <summary>
		/// Ends and destroys the running block and every queued block. The --i after RemoveAt keeps
		/// the loop on the element that slid into slot i. The final Clear drops any null entries
		/// the loop skipped.
		/// </summary>
		public void ClearSequenceGameAction()
		{
			if(_currentProcessBlock != null)
			{
				_currentProcessBlock.End();
				Destroy(_currentProcessBlock);
				_currentProcessBlock = null;
			}

			for (int i = 0; i < _baseSequenceProcessState.Count; ++i)
			{
				if (_baseSequenceProcessState[i] == null)
					continue;
				ProcessBlock ingstate = _baseSequenceProcessState[i];
				if (ingstate != null)
				{
					ingstate.End();
					_baseSequenceProcessState.RemoveAt(i);
					--i;
					Destroy(ingstate);
				}
			}

			_baseSequenceProcessState.Clear();
		}

		/// <summary>
		/// Same as ClearSequenceGameAction but leaves the running block alone, so it keeps running
		/// and nothing follows it.
		/// </summary>
		public void Clear_Reserve_SequenceGameAction()
		{
			for (int i = 0; i < _baseSequenceProcessState.Count; ++i)
			{
				if (_baseSequenceProcessState[i] == null)
					continue;
				ProcessBlock ingstate = _baseSequenceProcessState[i];
				if (ingstate != null)
				{
					ingstate.End();
					_baseSequenceProcessState.RemoveAt(i);
					--i;
					Destroy(ingstate);
				}
			}

			_baseSequenceProcessState.Clear();
		}
		/// <summary>
		/// Zeroes delayTime and ends the keep FX of each GameActionBuffBase entry but removes none.
		/// Other IGameAction kinds are skipped.
		/// </summary>
		public void Clear_ImmediateProcessGameAction()
		{
			for (int i = 0; i < _baseImmediateProcessState.Count; ++i)
			{
				GameActionBuffBase tempAction = _baseImmediateProcessState[i] as GameActionBuffBase;
				if (tempAction != null)
				{
					tempAction.delayTime = 0;
					tempAction.EndKeepFX();
				}
			}
			
		}
		
		/// <summary>
		/// Promotes the queue head only when nothing is running. The head is removed before Begin
		/// so the running block is never also in the queue.
		/// </summary>
		void ProcessCurrentBlock()
		{
			if(_baseSequenceProcessState == null)
				return;

			/// 큐에 포스가 1개 이상 있는 경우, 현재 프로세서 블럭 체크
			/// 이를 감지해서 프로세서를 순차 진행
			if (_baseSequenceProcessState.Count > 0 && _currentProcessBlock == null)
			{
				_currentProcessBlock = _baseSequenceProcessState[0];
				if (_currentProcessBlock != null)
				{
					_baseSequenceProcessState.RemoveAt(0);
					_currentProcessBlock.Begin();
				}
			}
		}
		
		void SequenceProcess()
		{
			/// 진행하고 있는 프로세서 블록이 맞는 경우,
			/// 현재 프로세서 블럭 상태 update
			/// end 감지 후, 프로세서 블럭 클리어
			if (_currentProcessBlock != null)
			{
				// Run returning false marks the block finished. It is ended, destroyed and cleared
				// before ProcessCurrentBlock, so the next queued block starts in the same physics
				// step.
				if (_currentProcessBlock.Run(gameObject, Time.deltaTime) == false)
				{
					_currentProcessBlock.End();					
					Destroy(_currentProcessBlock);
					_currentProcessBlock = null;

					ProcessCurrentBlock();
				}
			}

			/// 위의 블럭 처리에서 _currentProcessBlock 의 Run 이 실패하는 경우, 그 뒤의 QUEUE에 처리되어지지못한 처리되어져야하는 명령사항이 있을 수 있습니다.
			/// 연속적인 sequence 명령사항은 앞선 처리되어야하는데이터로 인한 원인일 수 있으니, 이를 감지하고 강제로 process를 처리해주게 만들어주는 코드입니다.
			if (_currentProcessBlock == null && _baseSequenceProcessState.Count > 0)
			{
				// This also covers a running block that vanished through Destroy elsewhere, such
				// as in RemoveTargetProcessState.
				ProcessCurrentBlock();
			}
		}

		/// <summary>
		/// For each action whose Run returns false, the effect and end-FX coroutines start only if
		/// the GameObject itself is active. Final then runs and the action leaves the list either
		/// way. Example: a buff expiring while the object is inactive is still finalized but plays
		/// no effect.
		/// </summary>
		void ImmediateProcess()
		{
			if(_baseImmediateProcessState.Count > 0)
			{
				for(int i = 0; i < _baseImmediateProcessState.Count; ++i)
				{
					IGameAction ingstate = _baseImmediateProcessState[i];
					if( ingstate == null )
						continue;
					
					if( !ingstate.Run(gameObject, Time.deltaTime) )
					{
						if( gameObject.activeSelf )
						{
							StartCoroutine(ingstate.ExcuteEffect(gameObject));
							StartCoroutine(ingstate.Play_EndFX());
						}
						ingstate.Final();
						_baseImmediateProcessState.Remove(ingstate);	
					}
				}
			}
		}
		
		/// <summary>
		/// Only the running block counts; queued blocks are ignored, and OBJECT_STATE.none means
		/// nothing is running.
		/// </summary>
		public OBJECT_STATE GetCurrentSequenceBlockType()
		{
			if( _currentProcessBlock == null )
				return OBJECT_STATE.none;

			return _currentProcessBlock.Type;
		}
		
		/// <summary>
		/// Debug text made from each queued block's ToString after a leading space; the running
		/// block is not included.
		/// </summary>
		public string GetProcessBlockString()
		{
			string ret = " ";
			foreach( ProcessBlock state in _baseSequenceProcessState)
			{
				ret += state.ToString();
			}
			return ret;
		}
		
		/// <summary>
		/// Checks only queued blocks, for Battle, SkillPre or SkillBattle. The running block is
		/// checked separately by Is_CurrentProcBlock_BattleStatus.
		/// </summary>
		public bool Find_BattleProcess_InSequenceBlock()
		{
			if( _baseSequenceProcessState.Count > 0)
			{
				bool ret = false;

				for (int i = 0; i < _baseSequenceProcessState.Count; i++)
				{
					if (_baseSequenceProcessState[i] != null)
					{
						switch (_baseSequenceProcessState[i].Type)
						{
							case OBJECT_STATE.Battle:
							case OBJECT_STATE.SkillPre:
							case OBJECT_STATE.SkillBattle:
								ret = true;
								break;
						}

						if (ret)
							return ret;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Only SkillPre and SkillBattle count here, so a running Battle block gives false.
		/// </summary>
		public bool Is_CurrentProcBlock_BattleStatus()
		{
			if (_currentProcessBlock == null)
				return false;
			
			if (_currentProcessBlock.Type == OBJECT_STATE.SkillPre || _currentProcessBlock.Type == OBJECT_STATE.SkillBattle)
			{
				return true;
			}			

			return false;
		}
		
		/// <summary>
		/// Checks both the queued blocks and the running block for ReAction.
		/// </summary>
		public bool Is_Reaction_In_SequenceProcess()
		{
			if( _baseSequenceProcessState.Count > 0)
			{
				for (int i = 0; i < _baseSequenceProcessState.Count; i++)
				{
					if (_baseSequenceProcessState[i] != null)
					{
						if (_baseSequenceProcessState[i].Type == OBJECT_STATE.ReAction)
							return true;
					}
				}
			}

			if (_currentProcessBlock != null)
			{
				if (_currentProcessBlock.Type == OBJECT_STATE.ReAction)
					return true;
			}

			return false;
		}
		
		
		/// <summary>
		/// Matches by INDEX on immediate actions only; passives are not searched.
		/// </summary>
		public bool IsBuff(SPELL_TYPE_INDEX inputSpellTypeINdex)
		{
			for (int i = 0; i < _baseImmediateProcessState.Count; i ++)
			{
				if (_baseImmediateProcessState[i].INDEX == inputSpellTypeINdex)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Returns the first match in list order, or null.
		/// </summary>
		public IGameAction GetBuff(SPELL_TYPE_INDEX inputSpellTypeINdex)
		{
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				if (_baseImmediateProcessState[i].INDEX == inputSpellTypeINdex)
				{
					return _baseImmediateProcessState[i];
				}
			}

			return null;
		}

        //// 4_5_14 Buff Count 추가
		public IGameAction GetBuff(out int SpellCount, SPELL_TYPE_INDEX inputSpellTypeINdex)
		{
			int _SpellCount = 0;
			IGameAction RetAction = null;

			for (int i = _baseImmediateProcessState.Count - 1; i >= 0; --i)
			{
				if (_baseImmediateProcessState[i].INDEX == inputSpellTypeINdex)
				{
					++_SpellCount;
					RetAction = _baseImmediateProcessState[i];
				}
			}

			SpellCount = _SpellCount;
			
			return RetAction;
		}
        
		/// <summary>
		/// Returns false if any action of the running block or any active immediate action has
		/// Spell_1301 through Spell_1304. It returns true when nothing is running and no such buff
		/// exists.
		/// </summary>
		public bool IsEnableSkillUse()
		{
			if (_currentProcessBlock != null)
			{
				List<IGameAction> gameActionList;
				gameActionList = _currentProcessBlock.GetAllGameActions();
				for (int i = 0; i < gameActionList.Count; ++i)
				{
					SPELL_TYPE_INDEX spelltypeIndex = gameActionList[i].INDEX;
					if (spelltypeIndex == SPELL_TYPE_INDEX.Spell_1301 ||
						spelltypeIndex == SPELL_TYPE_INDEX.Spell_1302 ||
						spelltypeIndex == SPELL_TYPE_INDEX.Spell_1303 ||
						spelltypeIndex == SPELL_TYPE_INDEX.Spell_1304)
					{
						return false;
					}
				}
			}

			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				SPELL_TYPE_INDEX spelltypeIndex = _baseImmediateProcessState[i].INDEX;
				if (spelltypeIndex == SPELL_TYPE_INDEX.Spell_1301 ||
					spelltypeIndex == SPELL_TYPE_INDEX.Spell_1302 ||
					spelltypeIndex == SPELL_TYPE_INDEX.Spell_1303 ||
					spelltypeIndex == SPELL_TYPE_INDEX.Spell_1304)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Same two-stage check, but with Spell_1301, Spell_1302 and Spell_1305. A 1303 or 1304
		/// entry blocks IsEnableSkillUse but not this method, and 1305 does the reverse.
		/// </summary>
		public bool IsEnableNormalSkillUse()
		{
			if (_currentProcessBlock != null)
			{
				List<IGameAction> gameActionList;
				gameActionList = _currentProcessBlock.GetAllGameActions();
				for (int i = 0; i < gameActionList.Count; ++i)
				{
					SPELL_TYPE_INDEX spelltypeIndex = gameActionList[i].INDEX;
					if (spelltypeIndex == SPELL_TYPE_INDEX.Spell_1301 ||
						spelltypeIndex == SPELL_TYPE_INDEX.Spell_1302 ||
						spelltypeIndex == SPELL_TYPE_INDEX.Spell_1305)
					{
						return false;
					}
				}
			}
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				SPELL_TYPE_INDEX spelltypeIndex = _baseImmediateProcessState[i].INDEX;
				if (spelltypeIndex == SPELL_TYPE_INDEX.Spell_1301 ||
					spelltypeIndex == SPELL_TYPE_INDEX.Spell_1302 ||
					spelltypeIndex == SPELL_TYPE_INDEX.Spell_1305)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// SPELL_TYPE_INDEX.Max from the conversion is treated as an unknown index and returns
		/// false without searching.
		/// </summary>
		public bool IsBuff(int inputSpellBuffIndex)
		{
			SPELL_TYPE_INDEX SpellIndex = SpellFactory.GetIntToSpellType(inputSpellBuffIndex);
			if(SpellIndex == SPELL_TYPE_INDEX.Max)
				return false;
				
			for (int i = 0; i < _baseImmediateProcessState.Count; i ++)
			{
				if (_baseImmediateProcessState[i].INDEX == SpellIndex)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Counts only GameActionBuffBase entries marked Beneficial; other action kinds are
		/// ignored.
		/// </summary>
		public int IsBeneficialBuffCount()
		{
			int count = 0;

			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;
				if (curBuffAction != null && curBuffAction.SpellEffectType == SPELL_EFFECT_TYPE.Beneficial)
				{
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Same count as IsBeneficialBuffCount, but for entries marked Harm.
		/// </summary>
		public int IsHarmBuffCount()
		{
			int count = 0;

			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;
				if (curBuffAction != null && curBuffAction.SpellEffectType == SPELL_EFFECT_TYPE.Harm)
				{
					count++;
				}
			}

			return count;
		}

		/// 해로운거 풀기
		public void SetClearBuff(int buffCount, string attackSpellName)
		{
			// Zeroes delayTime on up to buffCount Beneficial buffs, in list order, and shows the
			// spell text for each; the entries stay in the list. Example: buffCount 2 with three
			// beneficial buffs affects the first two. A count of zero or less does nothing.
			int count = buffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SpellEffectType == SPELL_EFFECT_TYPE.Beneficial)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForHarm(curBuffAction.SPELL_INDEX, attackSpellName);
						}
					}
				}
			}
		}

		/// 이로운거 풀기
		public void SetClearDeBuff(int DebuffCount, string attackSpellName)
		{
			// Same walk as SetClearBuff, but over Harm entries, with the beneficial-style spell
			// text.
			int count = DebuffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{ 
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SpellEffectType == SPELL_EFFECT_TYPE.Harm)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForBeneficial(curBuffAction.SPELL_INDEX, attackSpellName);
						}
					}
				}
			}
		}
		
		

		/// <summary>
		/// Each round picks a random remaining element, so the result is a random permutation. The
		/// list passed in is emptied.
		/// </summary>
		private List<int> GetShuffleList(List<int> ListInfo)
		{
			List<int> NumberList = new List<int>();
			System.Random NumberRandom = new System.Random();

			int RandomNumber = 0;
			while (ListInfo.Count > 0)
			{
				RandomNumber = NumberRandom.Next(0, ListInfo.Count);

				NumberList.Add(ListInfo[RandomNumber]);
				ListInfo.RemoveAt(RandomNumber);
			}

			return NumberList;
		}

		/// 해로운거 훔치기
		public List<GameActionBuffBase> SetStealBuff(int buffCount)
		{
			// Collects the indices of Beneficial buffs, shuffles them and takes up to buffCount at
			// random. Each taken buff ends its keep FX, runs FinalSteal and has its icon
			// refreshed. Example: four beneficial buffs and buffCount 2 remove and return two
			// random ones.
			_returnBuffList.Clear();
			int count = buffCount;

			List<int> BuffIndexList = new List<int>();
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SpellEffectType == SPELL_EFFECT_TYPE.Beneficial)
					{
						BuffIndexList.Add(i);
					}
				}
			}

			// With no beneficial buffs, the just-cleared shared list is returned empty.
			if (BuffIndexList.Count <= 0)
			{
				return _returnBuffList;
			}

			List<int> ShuffleList = GetShuffleList(BuffIndexList);

			for (int i = 0; i < ShuffleList.Count; i++)
			{
				if (count > 0)
				{
					GameActionBuffBase curBuffAction = _baseImmediateProcessState[ShuffleList[i]] as GameActionBuffBase;

					if (curBuffAction != null)
					{
						_returnBuffList.Add(curBuffAction);

						curBuffAction.EndKeepFX();
						curBuffAction.FinalSteal();
						count--;

						Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
					}
					else
						break;
				}
				else
					break;
			}

			// Removal waits until after the loop so the stored indices in ShuffleList still point
			// at the right entries while stealing.
			for (int i = 0; i < _returnBuffList.Count; i++)
			{
				_baseImmediateProcessState.Remove(_returnBuffList[i]);
			}

			return _returnBuffList;
		}

		/// HealType 삭제
		public void SetClearBuff_Healtype(int buffCount, string attackSpellName)
		{
			// Matches buffs in the DH, HDT and HOT categories, zeroes up to buffCount of them in
			// list order, and also refreshes each one's icon.
			int count = buffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SpellCategoryType == SPELL_CATEGORY_TYPE.DH ||
						curBuffAction.SpellCategoryType == SPELL_CATEGORY_TYPE.HDT ||
						curBuffAction.SpellCategoryType == SPELL_CATEGORY_TYPE.HOT)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForHarm(curBuffAction.SPELL_INDEX, attackSpellName);
							Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
						}
					}
				}
			}
		}

		/// 보호막 제거
		public void SetClearBuff_protect(int buffCount, string attackSpellName)
		{
			// Same pattern as SetClearBuff_Healtype, matching by the exact indexes Spell_4302,
			// 4303 and 4304.
			int count = buffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_4302 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_4303 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_4304)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForHarm(curBuffAction.SPELL_INDEX, attackSpellName);
							Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
						}
					}
				}
			}
		}

		/// 강화 타입 삭제
		public void SetClearBuff_Strongtype(int buffCount, string attackSpellName)
		{
			// Same pattern as SetClearBuff_Healtype, matching the Strong category.
			int count = buffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SpellCategoryType == SPELL_CATEGORY_TYPE.Strong)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForHarm(curBuffAction.SPELL_INDEX, attackSpellName);
							Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Matches Spell_1101, 1102, 1201 and 1202 and shows the beneficial-style text, with the
		/// same count limit and icon refresh.
		/// </summary>
		public void SetClearDemageDeBuff(int DebuffCount, string attackSpellName)
		{
			int count = DebuffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;
				
				if (curBuffAction != null)
				{
					if (curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1101 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1102 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1201 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1202 )
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForBeneficial(curBuffAction.SPELL_INDEX, attackSpellName);
							Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
						}
					}
				}
			}
		}

		/// 약화 해제
		public void SetClearDeBuffLimit(int DebuffCount, string attackSpellName)
		{
			// Matches Spell_1304 through 1306 and shows the harm-style text.
			int count = DebuffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1304 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1305 ||
						curBuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1306)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForHarm(curBuffAction.SPELL_INDEX, attackSpellName);
							Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
						}
					}
				}
			}
		}
		/// 약화 타입 해제
		public void SetClearDeBuffWeaken(int DebuffCount, string attackSpellName)
		{
			// Matches the Weaken category and shows the beneficial-style text.
			int count = DebuffCount;
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curBuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curBuffAction != null)
				{
					if (curBuffAction.SpellCategoryType == SPELL_CATEGORY_TYPE.Weaken)
					{
						if (count > 0)
						{
							curBuffAction.delayTime = 0.0f;
							count--;
							_baseObject.playSpellTextUI_ForBeneficial(curBuffAction.SPELL_INDEX, attackSpellName);
							Refresh_SpellIcon_UI(curBuffAction.SPELL_INDEX, curBuffAction.buffKey);
						}
					}
				}
			}
		}

		/// <summary>
		/// Example of the 0.5 s rule: TotalTime 3 and delayTime 2.7 leave 0.3, so the debuff is
		/// skipped, while delayTime 1 leaves 2, so it is cleared. Clearing also removes queued
		/// ReAction blocks and, if the running block is ReAction, zeroes its delay and ends it. The
		/// icon refresh happens only in that last case.
		/// </summary>
		public void SetClearSleepDeBuff(SKILL_SLOT inputSlot)
		{
			for (int i = 0; i < _baseImmediateProcessState.Count; i++)
			{
				GameActionBuffBase curDebuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;

				if (curDebuffAction != null)
				{
					if (curDebuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1303)
					{
						/// Delay 시간이 0.5초 이내일 경우 마취 해제 된 상황에서 해당 상황(수면 버프발동)으로 진입하였을 경우로 인지하여 해당 버프는 무시처리 한다.(건너뛴다) 
						if (curDebuffAction.TotalTime - curDebuffAction.delayTime < 0.5f)
						{
							continue;
						}

						curDebuffAction.delayTime = 0.0f;
						curDebuffAction.EndKeepFX();
						FindProcessBlockRemove(OBJECT_STATE.ReAction);
						ProcessBlock PBlock = GetCurrentProcessBlock();
						if (PBlock != null)
						{
							if (PBlock.Type == OBJECT_STATE.ReAction)
							{
								PBlock.delayTime = 0.0f;
								PBlock.End();
								Refresh_SpellIcon_UI(curDebuffAction.SPELL_INDEX, curDebuffAction.buffKey);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Searches only the passive list, by INDEX.
		/// </summary>
		public bool IsPassive(SPELL_TYPE_INDEX inputSpellTypeINdex)
		{
			for (int i = 0; i < _basePassiveProcessState.Count; i++)
			{
				if (_basePassiveProcessState[i].INDEX == inputSpellTypeINdex)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first passive with a matching INDEX, or null.
		/// </summary>
		public IGameAction GetPassive(SPELL_TYPE_INDEX inputSpellTypeINdex)
		{
			for(int i = 0; i < _basePassiveProcessState.Count; i++)
			{
				if (_basePassiveProcessState[i].INDEX == inputSpellTypeINdex)
				{
					return _basePassiveProcessState[i];
				}
			}

			return null;
		}
        
		/// <summary>
		/// 공격할려할 때 이미 공격 중인데 또 공격할 때 이전 공격 모션 중지
		/// </summary>
		public void Do_Cancel_NormalAttack()
		{
			// Flags the running block and calls Set_Destory_Action but does not end, destroy or
			// clear it here. It stays current until SequenceProcess sees its Run return false.
			if(_currentProcessBlock != null)
			{
				_currentProcessBlock.RECIEVE_DESTORY_MSG = true;
				_currentProcessBlock.Set_Destory_Action();
			}
		}
		
		/// <summary>
		/// 이브 스킬 체크, 다음, 이전, 스킬 버튼 눌러서 차단 
		/// </summary>
		/// <returns></returns>
		public ProcessBlock GetCurrentProcessBlock()
		{
			// Uses Unity's bool conversion, so a destroyed block also yields a plain C# null.
			if(_currentProcessBlock)
			{
				return _currentProcessBlock;
			}
			
			return null;
		}
		
		/// <summary>
		/// Counts every immediate action with the given INDEX, including duplicates.
		/// </summary>
		public int GetBuffCount(SPELL_TYPE_INDEX inputSpellTypeINdex)
		{
			int count = 0;
			
			for (int i = 0; i < _baseImmediateProcessState.Count; i ++)
			{
				if (_baseImmediateProcessState[i].INDEX == inputSpellTypeINdex)
				{
					count++;
				}
			}
			
			return count;
		}
		
		/// <summary>
		/// The running block is ended only if it is Normal or SuperNormal; other types keep
		/// running. All queued blocks are then ended and dropped.
		/// </summary>
		public void Release_ProcessInfo_For_GameResult()
		{
			if(_currentProcessBlock != null)
			{
				if(_currentProcessBlock.Type == OBJECT_STATE.Normal ||
					_currentProcessBlock.Type == OBJECT_STATE.SuperNormal) 
				{
					_currentProcessBlock.End();
					Destroy(_currentProcessBlock);
					_currentProcessBlock = null;
				}
			}
			
			Clear_Reserve_SequenceGameAction();
		}
		/// <summary>
		/// Checks only GameActionBuffBase entries for Spell_1301 through 1303, and ignores the
		/// running block, unlike IsEnableSkillUse.
		/// </summary>
		public bool Found_Disable_Buff()
		{
			for (int i = 0; i < _baseImmediateProcessState.Count; i ++)
			{
				GameActionBuffBase curDebuffAction = _baseImmediateProcessState[i] as GameActionBuffBase;
				if(curDebuffAction != null)
				{
					if (curDebuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1301 ||
						curDebuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1302 ||
						curDebuffAction.SPELL_INDEX_TYPE == SPELL_TYPE_INDEX.Spell_1303)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// A SpellIndex of zero or less is ignored. HERO maps to the Player target and the
		/// other-player kinds map to Opponent in the battle canvas, keyed by buffKey. For monsters,
		/// every icon whose spellindex matches is hidden and buffKey is not used. Other kinds do
		/// nothing.
		/// </summary>
		void Refresh_SpellIcon_UI(int SpellIndex, int buffKey)
		{
			if (SpellIndex <= 0)
				return;

			switch (_baseObject.OBJECTKIND)
			{
				case OBJECT_KIND.HERO:
				case OBJECT_KIND.OTHER_PVP:
				case OBJECT_KIND.OTHER_COOP:
					eTargetType type = eTargetType.Max;
					if (_baseObject.OBJECTKIND == OBJECT_KIND.HERO)
						type = eTargetType.Player;
					else
						type = eTargetType.Opponent;

					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.UnSetSpell(type, SpellIndex, buffKey);
					break;

				case OBJECT_KIND.MON_BOSS:
				case OBJECT_KIND.MON_MINION:
				case OBJECT_KIND.MON_ISOLATE:
					MonsterObject monobject = _baseObject as MonsterObject;
					if (monobject != null)
					{
						cSimpleSpellInfo[] currentspellinfo = monobject.Monster.gUIRoot_SpellIconList_Icons;
						for (int i = 0; i < currentspellinfo.Length; i ++)
						{
							if (currentspellinfo[i].spellindex == SpellIndex)
								monobject.Monster.gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.SetActive(false);
						}
					}
					break;
			}
		}
	}
	
}
