/*
 * Holds an ordered list of conditions joined by a single And/Or operator, which defaults to And.
 * Read and Write share one layout: a count, then, only when the count is not zero, the operator
 * followed by each condition in turn. GetDescription renders the list as text, and the other
 * members edit the list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Common
{
    /// <summary>
    /// A collection of conditions for a scriptable event.
    /// When a scriptable event is run, it is first checked to make sure all of its conditions are met.
    /// </summary>
    public class ScriptableConditionCollection
    {
        List<ScriptableCondition> conditions;
        ScriptableConditionOperator oper;

        public ScriptableConditionCollection()
        {
			conditions = new List<ScriptableCondition>();
			oper = ScriptableConditionOperator.And;
		}

        /// <summary>
        /// Clears the list first. An empty collection carries no operator, so reading one keeps
        /// whatever operator was set before.
        /// </summary>
        public void Read(Utility.GameReader reader)
        {
            conditions.Clear();
            uint count = reader.ReadUInt32();
            if (count > 0)
            {
                oper = (ScriptableConditionOperator)reader.ReadInt32();
                for (uint i = 0; i < count; i++)
                {
                    ScriptableCondition condition = ScriptableCondition.Create(reader);
                    // A type with no class here gives null, and is left out of the list.
                    if (condition != null)
                        conditions.Add(condition);
                }
            }

        }

        public void Write(Utility.GameWriter writer)
        {
            // With zero conditions only the count is written, which matches Read.
            writer.WriteUInt32((uint)conditions.Count);
            if (conditions.Count > 0)
            {
                writer.WriteInt32((int)oper);
                for (int i = 0; i < conditions.Count; i++)
                {
                    conditions[i].Write(writer);
                }
            }
        }

        public ScriptableConditionOperator GetOperator()
        {
            return oper;
        }

        public void SetOperator(ScriptableConditionOperator op)
        {
            oper = op;
        }

        public int GetCount()
        {
            return conditions.Count;
        }

        /// <summary>
        /// Joins the condition texts with the operator. On one line, each text is bracketed when
        /// there are two or more, giving for example "(A) OR (B)". In multiline mode no brackets
        /// are added and each separator starts a new line, giving "A\n OR B". A single condition is
        /// returned as its own text.
        /// </summary>
        public string GetDescription(Language language, string workingDir, string modName, bool multiline=false)
        {
			StringBuilder doc = new StringBuilder();

			for (int i = 0; i < conditions.Count; i++)
			{
				if (i > 0)
				{
					if(multiline)
					{
						doc.Append('\n');
					}
					if (oper == ScriptableConditionOperator.Or)
					{
						doc.Append(" OR ");
					}	
					else
					{
						doc.Append(" AND ");
					}
				}
				
				if(!multiline && conditions.Count > 1)
				{
					doc.Append("(");
				}

				doc.Append(conditions[i].GetDescription(language, workingDir, modName));
				
				if(!multiline && conditions.Count > 1)
				{
					doc.Append(")");
				}
			}

            return doc.ToString();
        }

        public void Add(ScriptableCondition condition)
        {
            conditions.Add(condition);
        }

        /// <summary>
        /// Swaps only the first entry that is the same object as old. If no entry matches, the list
        /// is unchanged.
        /// </summary>
        public void Replace(ScriptableCondition old, ScriptableCondition replacement)
        {
            for(int i = 0; i < conditions.Count; i++)
            {
                if(conditions[i] == old)
                {
                    conditions[i] = replacement;
                    break;
                }
            }
        }

        public void Remove(ScriptableCondition condition)
        {
            conditions.Remove(condition);
        }

        public void Clear()
        {
            conditions.Clear();
        }

        /// <summary>
        /// Out-of-range indexes give null rather than throwing.
        /// </summary>
        public ScriptableCondition GetCondition(int index)
        {
			if (index >= 0 && index < conditions.Count)
			{
				return conditions[index];
			}
			else
			{
				return null;
			}
		}

        public bool IsEmpty()
        {
            return conditions.Count == 0;
        }

		/// <summary>
		/// Returns the internal list itself, so changes made through it alter this collection.
		/// </summary>
		public List<ScriptableCondition> GetConditions()
		{
			return conditions;
		}
	}
}
