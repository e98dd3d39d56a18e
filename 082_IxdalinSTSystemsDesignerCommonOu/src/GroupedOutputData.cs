/*
 * Extends OutputData with a Name and an IsBottomLevel flag, so each group carries its own items
 * and nested subgroups and forms a tree.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public class GroupedOutputData<T> : OutputData<T>
    {
        /// <summary>
        /// Name and IsBottomLevel are get-only and are set only here.
        /// </summary>
        public GroupedOutputData(String name, IEnumerable<T> items, IEnumerable<GroupedOutputData<T>> groups,
            ItemPropertiesHandler<T> itemPropertyHandler, Boolean isBottomLevel) : base(items, groups,
            itemPropertyHandler)
        {
            Name = name;
            IsBottomLevel = isBottomLevel;
        }

        public String Name { get; }

        public Boolean IsBottomLevel { get; }
    }
}
