/*
 * Base type for saved conditions, built like the action base. Its header holds a type tag, a
 * version byte, and a comparison operator that every condition writes, whether or not it uses it.
 * Create maps a tag to a subclass, and Create(GameReader) reads the tag and then lets the object
 * read the rest. Static helpers turn comparisons into the symbols editors show and back again.
 */
using System;
using System.Collections.Generic;

using Utility;

namespace Common
{
	public class ScriptableCondition : ScriptableBase
	{
		#region Variables
		/// <summary>
		/// Values are explicit, so the saved tag does not depend on declaration order. Reusing or
		/// changing a number would alter what saved tags mean.
		/// </summary>
		public enum Type
		{
			OnQuest = 0,
			QuestTaskComplete = 1,
			HasExperience = 2,
			IsLevel = 3,
			IsDifficulty = 4,
			IsHardcore = 5,
			HasFaction = 6,
			HasToken = 7,
			HasMoney = 8,
			HasItem = 9,
			HasKilled = 10,
			HasQuestObjective = 11,
			LuaScript = 12,
			KnowsPlayer = 13,
			OnQuestTask = 14,
			UsedQuestItem = 15,
			HasKilledProxy = 16,
			WaitForCompletion = 17,
			ServerHasToken = 18,
			QuestBlocked = 19,
			AnyoneHasToken = 20,
			CheckRandomValue = 21,
			OwnsDLC = 22,
			HasTribute = 23,
			EarnedDevotion = 24,
			HasMastery = 25,
			IsChallenge = 26,
			HasBuff = 27,
			HasKilledMonsterClass = 28,
			HasKilledFaction = 29,
		}

		/// <summary>
		/// Implicit values, stored as Int32 in the header: Less 0, LessEqual 1, Equal 2,
		/// GreaterEqual 3, Greater 4, NotEqual 5.
		/// </summary>
		public enum Comparison
		{
			Less = 0,
			LessEqual,
			Equal,
			GreaterEqual,
			Greater,
			NotEqual,
		}

		protected Type type;
		protected byte version;
		/// <summary>
		/// Defaults to Equal. Several subclasses switch it to GreaterEqual in their constructors.
		/// </summary>
		protected Comparison comparison = Comparison.Equal;
		#endregion
		
		#region Functions
		public static bool IsDeprecated(Type ty) {
			return false;
		}

		protected ScriptableCondition(Type conditionType) {
			type = conditionType;
			version = 0;
		}

		public Type GetConditionType() {
			return type;
		}

		public byte GetVersion() {
			return version;
		}

		public Comparison GetComparator() {
			return comparison;
		}

		/// <summary>
		/// Header layout: Int32 tag, version byte, Int32 comparison. Subclass fields follow once
		/// overrides have called this.
		/// </summary>
		public virtual void Write(GameWriter writer) {
			writer.WriteInt32((int)type);
			writer.WriteUInt8(version);
			writer.WriteInt32((int)comparison);
		}

		/// <summary>
		/// Reads version and comparison but not the tag, which Create(GameReader) has already
		/// consumed. The stored integer is cast to Comparison without a range check.
		/// </summary>
		public virtual void Read(GameReader reader) {
			version = reader.ReadUInt8();
			comparison = (Comparison)reader.ReadInt32();
		}

		/// <summary>
		/// Maps each comparison to its symbol. A value outside the enum gives "".
		/// </summary>
		public static string GetComparisonDescription(Comparison comparison) {
			switch (comparison)
			{
				case Comparison.Equal:
					return "=";
				case Comparison.Greater:
					return ">";
				case Comparison.GreaterEqual:
					return ">=";
				case Comparison.Less:
					return "<";
				case Comparison.LessEqual:
					return "<=";
				case Comparison.NotEqual:
					return "!=";
				default:
					return "";
			}
		}

		/// <summary>
		/// Inverse of GetComparisonDescription for the six symbols. Any other string, such as "" or
		/// "==", falls back to Equal.
		/// </summary>
		public static Comparison GetComparisonFromString(string str) {
			switch (str)
			{
				case "=":
					return Comparison.Equal;
				case ">":
					return Comparison.Greater;
				case ">=":
					return Comparison.GreaterEqual;
				case "<":
					return Comparison.Less;
				case "<=":
					return Comparison.LessEqual;
				case "!=":
					return Comparison.NotEqual;
				default:
					return Comparison.Equal;
			}
		}

		/// <summary>
		/// Empty by default. Subclasses format their fields together with the comparison symbol.
		/// </summary>
		public virtual string GetDescription(Language language, string workingDir, string modName) {
			return "";
		}

		public virtual bool IsDeprecated() {
			return false;
		}

		/// <summary>
		/// Every named Type has a case, so null is returned only for integers outside 0–29.
		/// </summary>
		public static ScriptableCondition Create(Type t) {
			ScriptableCondition condition = null;

			switch (t)
			{
				case Type.HasExperience:
					condition = new ScriptableCondition_HasExperience();
					break;
				case Type.HasFaction:
					condition = new ScriptableCondition_HasFaction();
					break;
				case Type.HasItem:
					condition = new ScriptableCondition_HasItem();
					break;
				case Type.HasMoney:
					condition = new ScriptableCondition_HasMoney();
					break;
				case Type.IsDifficulty:
					condition = new ScriptableCondition_IsDifficulty();
					break;
				case Type.IsHardcore:
					condition = new ScriptableCondition_IsHardcore();
					break;
				case Type.IsLevel:
					condition = new ScriptableCondition_IsLevel();
					break;
				case Type.OnQuest:
					condition = new ScriptableCondition_OnQuest();
					break;
				case Type.QuestTaskComplete:
					condition = new ScriptableCondition_QuestTaskComplete();
					break;
				case Type.HasKilled:
					condition = new ScriptableCondition_HasKilled();
					break;
				case Type.HasToken:
					condition = new ScriptableCondition_HasToken();
					break;
				case Type.HasQuestObjective:
					condition = new ScriptableCondition_HasQuestObjective();
					break;
				case Type.LuaScript:
					condition = new ScriptableCondition_LuaScript();
					break;
				case Type.KnowsPlayer:
					condition = new ScriptableCondition_KnowsPlayer();
					break;
				case Type.OnQuestTask:
					condition = new ScriptableCondition_OnQuestTask();
					break;
				case Type.UsedQuestItem:
					condition = new ScriptableCondition_UsedQuestItem();
					break;
				case Type.HasKilledProxy:
					condition = new ScriptableCondition_HasKilledProxy();
					break;
				case Type.WaitForCompletion:
					condition = new ScriptableCondition_WaitForCompletion();
					break;
				case Type.ServerHasToken:
					condition = new ScriptableCondition_ServerHasToken();
					break;
				case Type.QuestBlocked:
					condition = new ScriptableCondition_QuestBlocked();
					break;
				case Type.AnyoneHasToken:
					condition = new ScriptableCondition_AnyoneHasToken();
					break;
				case Type.CheckRandomValue:
					condition = new ScriptableCondition_CheckRandomValue();
					break;
				case Type.OwnsDLC:
					condition = new ScriptableCondition_OwnsDLC();
					break;
				case Type.HasTribute:
					condition = new ScriptableCondition_HasTribute();
					break;
				case Type.EarnedDevotion:
					condition = new ScriptableCondition_EarnedDevotion();
					break;
				case Type.HasMastery:
					condition = new ScriptableCondition_HasMastery();
					break;
				case Type.IsChallenge:
					condition = new ScriptableCondition_IsChallenge();
					break;
				case Type.HasBuff:
					condition = new ScriptableCondition_HasBuff();
					break;
				case Type.HasKilledMonsterClass:
					condition = new ScriptableCondition_HasKilledMonsterClass();
					break;
				case Type.HasKilledFaction:
					condition = new ScriptableCondition_HasKilledFaction();
					break;
			}

			return condition;
		}

		/// <summary>
		/// Reads the tag, then lets a known condition read the rest of its header and its fields.
		/// An unknown tag returns null.
		/// </summary>
		public static ScriptableCondition Create(GameReader reader) {
			ScriptableCondition condition = Create((Type)reader.ReadInt32());
			if (condition != null) {
				condition.Read(reader);
			}

			return condition;
		}

		/// <summary>
		/// The order differs from the enum. That works because the editor's choice is mapped back
		/// by symbol through GetComparisonFromString, not by position.
		/// </summary>
		public List<string> GetComparisonChoices() {
			return new List<string>(new string[] { "=", ">", ">=", "<", "<=", "!=" });
		}
		#endregion
	}
}
