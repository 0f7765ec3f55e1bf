/*
 * Copies objects by reflection. ClonePrimary makes one shallow MemberwiseClone. The deep copy goes
 * through Copy, which walks every instance field of the type and of each base type and recurses
 * into each value. One map, keyed by object identity, links each source object to its copy, so an
 * object reached twice becomes one copy and a cycle ends. Arrays are cloned first and then copied
 * item by item in CopyArrayItems.
 */
namespace JalvaTec.eForms.DataServices.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Copies of document and formulary objects: ClonePrimary copies only the object itself (its
    /// fields keep pointing at the same children); DeepCopyByExpressionTree copies the whole graph,
    /// so the copy shares no nested object, array or list with its source. Delegates, strings and
    /// primitives are kept as they are.
    /// </summary>
    public static class ObjectCopyExtensions
    {
        /// <summary>
        /// MemberwiseClone is protected on object, so it is reached through reflection; this single
        /// cached MethodInfo serves both copy methods.
        /// </summary>
        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

        public static T ClonePrimary<T>(this T source)
        {
            // A value-type T is never null here; it is boxed, cloned and unboxed by the cast.
            if (source == null)
                return default(T);
            return (T)MemberwiseCloneMethod.Invoke(source, null);
        }

        public static T DeepCopyByExpressionTree<T>(this T source)
        {
            // Each call starts an empty map, so two deep copies of one source share nothing with
            // each other.
            return (T)Copy(source, new Dictionary<object, object>(ReferenceComparer.Instance));
        }

        private static object Copy(object source, IDictionary<object, object> copied)
        {
            if (source == null)
                return null;

            var type = source.GetType();
            // Kept-as-is values return before the map lookup, so they are never recorded in it.
            if (IsKeptAsIs(type))
                return source;

            object done;
            // This returns the existing copy for a repeated or cyclic reference, e.g. A pointing
            // to B pointing to A copies to A' pointing to B' pointing to A'.
            if (copied.TryGetValue(source, out done))
                return done;

            if (type.IsArray)
            {
                var array = (Array)source;
                var arrayCopy = (Array)array.Clone();
                // The copy is registered before its items are copied, so an array holding itself
                // resolves to its own copy.
                copied[source] = arrayCopy;
                // Clone already copied kept-as-is items; an object[] still goes item by item
                // because object is not kept as is.
                if (!IsKeptAsIs(type.GetElementType()))
                {
                    var indices = new int[array.Rank];
                    CopyArrayItems(array, arrayCopy, 0, indices, copied);
                }
                return arrayCopy;
            }

            // The copy is registered before its fields are walked, so a field pointing back at
            // source gets the copy.
            var copy = MemberwiseCloneMethod.Invoke(source, null);
            copied[source] = copy;

            // DeclaredOnly on each level reaches the private fields of base classes, which
            // GetFields on the derived type alone does not return.
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The check uses the declared type; a field declared as object that holds a
                    // string still reaches Copy, which returns it by its runtime type.
                    if (IsKeptAsIs(field.FieldType))
                        continue;
                    var value = field.GetValue(source);
                    if (value != null)
                        field.SetValue(copy, Copy(value, copied));
                }
            }

            return copy;
        }

        /// <summary>
        /// The method recurses once per dimension and reuses indices; for a 2x3 array dimension 0
        /// runs i from 0 to 1, and each i runs j from 0 to 2 and copies item [i,j]. Bounds come
        /// from GetLowerBound and GetUpperBound, so non-zero lower bounds are kept.
        /// </summary>
        private static void CopyArrayItems(Array source, Array target, int dimension, int[] indices, IDictionary<object, object> copied)
        {
            var lower = source.GetLowerBound(dimension);
            var upper = source.GetUpperBound(dimension);
            for (var i = lower; i <= upper; i++)
            {
                indices[dimension] = i;
                if (dimension < source.Rank - 1)
                    CopyArrayItems(source, target, dimension + 1, indices, copied);
                else
                    target.SetValue(Copy(source.GetValue(indices), copied), indices);
            }
        }

        private static bool IsKeptAsIs(Type type)
        {
            // decimal and DateTime are not primitive, so they are listed here. Type and MemberInfo
            // objects are shared, not cloned.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Type) || type.IsPointer
                || typeof(Delegate).IsAssignableFrom(type) || typeof(Type).IsAssignableFrom(type)
                || typeof(MemberInfo).IsAssignableFrom(type);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            /// <summary>
            /// Equals and GetHashCode both ignore overrides, so two distinct but equal objects get
            /// separate copies.
            /// </summary>
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
