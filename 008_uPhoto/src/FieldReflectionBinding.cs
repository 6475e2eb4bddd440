/*
 * Binds a reflected field to a target object, optionally with a parent value source.
 */
using System.Reflection;

internal sealed partial class FieldReflectionBinding : FieldValueSource {
	private object target;
	private FieldInfo field;
	private FieldValueSource parent;

	public FieldReflectionBinding(FieldInfo field, object target) : this() {
		Assign(field);
		Assign(target);
	}

	/// <summary>
	/// Chains through the two-argument constructor, so parent is assigned after field and target.
	/// </summary>
	public FieldReflectionBinding(FieldInfo field, object target, FieldValueSource parent) : this(field, target) {
		Assign(parent);
	}
}
