/*
 * Immutable value type holding an id and a name, with value equality, hashing, a readable text
 * form, copying and deconstruction. Equality first checks that both sides report the same type,
 * then compares both strings with the default string comparer, so two instances with equal strings
 * are equal and hash alike. The init accessors let object-initializer syntax replace either string
 * at construction only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Calretec.BusinessLogic {
	public sealed class PicasaPerson : IEquatable<PicasaPerson> {
		private readonly String _id;
		private readonly String _name;

		public PicasaPerson(String Id, String Name) {
			_id = Id;
			_name = Name;
		}

		private PicasaPerson(PicasaPerson original) {
			_id = original._id;
			_name = original._name;
		}

		/// <summary>
		/// Equals and GetHashCode both use this; because the class is sealed, it is always the same
		/// type.
		/// </summary>
		private Type EqualityContract => typeof(PicasaPerson);

		public String Id {
			get => _id;
			init => _id = value;
		}

		public String Name {
			get => _name;
			init => _name = value;
		}

		public override String ToString() {
			var sb = new StringBuilder("PicasaPerson");
			sb.Append(" { ");
			// PrintMembers always returns true, so the output reads "PicasaPerson { Id = a, Name =
			// b }".
			if (PrintMembers(sb)) {
				sb.Append(' ');
			}
			sb.Append('}');
			return sb.ToString();
		}

		private Boolean PrintMembers(StringBuilder builder) {
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("Id");
			builder.Append(" = ");
			builder.Append(Id);
			builder.Append(", ");
			builder.Append("Name");
			builder.Append(" = ");
			builder.Append(Name);
			return true;
		}

		public static bool operator !=(PicasaPerson left, PicasaPerson right) => !(left == right);

		public static bool operator ==(PicasaPerson left, PicasaPerson right) {
			// True when both are the same reference or both are null; a null left with a non-null
			// right gives false.
			if ((Object)left == right) {
				return true;
			}
			if ((Object)left == null) {
				return false;
			}
			return left.Equals(right);
		}

		/// <summary>
		/// Folds the type, id and name together with one multiplier; a null string contributes 0
		/// through the default comparer.
		/// </summary>
		public override Int32 GetHashCode()
			=> (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295) + EqualityComparer<String>.Default.GetHashCode(_id)) * -1521134295) + EqualityComparer<String>.Default.GetHashCode(_name);

		public override Boolean Equals(Object? obj) => Equals(obj as PicasaPerson);

		public Boolean Equals(PicasaPerson? other) {
			if ((Object)this == other) {
				return true;
			}
			if ((Object)other == null) {
				return false;
			}
			return (EqualityContract == other.EqualityContract)
					&& EqualityComparer<String>.Default.Equals(_id, other._id)
					&& EqualityComparer<String>.Default.Equals(_name, other._name);
		}

		/// <summary>
		/// The private copy constructor copies both string references into a new instance.
		/// </summary>
		public PicasaPerson Clone() => new PicasaPerson(this);

		public void Deconstruct(out String Id, out String Name) {
			Id = this.Id;
			Name = this.Name;
		}
	}
}
