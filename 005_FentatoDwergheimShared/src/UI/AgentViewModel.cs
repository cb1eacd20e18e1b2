/*
 * Describes an agent for the UI: a fixed name, gender and id, plus a location, a view model part
 * and a selection flag that callers update.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class AgentViewModel
    {
        public readonly string Name;
        public readonly Gender Gender;
        public readonly ThingId Id;

        public Location WorldLocation;
        public ViewModelPart ViewModel;

        public bool IsSelected;

        public AgentViewModel(string name, ThingId id) : this(name, Gender.Nonbinary, id, Location.Zero, ViewModelPart.Hidden(), false) { }
        public AgentViewModel(string name, Gender gender, ThingId id, Location location, ViewModelPart viewModel, bool isSelected)
        {
            Name = name;
            Gender = gender;
            Id = id;
            WorldLocation = location;
            ViewModel = viewModel;
            IsSelected = isSelected;
        }
        
        /// <summary>
        /// A single shared instance with an empty name and id 0. Its writable fields are shared by
        /// every reference, so changing them on Empty changes them everywhere.
        /// </summary>
        public static readonly AgentViewModel Empty = new AgentViewModel(string.Empty, (ThingId)0);
    }
}
