/*
 * A node in a menu tree. A node is either a leaf that holds a command or a parent that holds
 * sub-items, depending on which constructor is used. The enabled and expanded states cascade from
 * a parent down to its children, and Dispose releases the whole subtree.
 */
using System;
using System.Linq;
using System.Windows.Input;

namespace At.Application.Model
{
    public class MenuItemModel : IDisposable
    {
        private bool _isExpanded;
        private bool _isEnabled = true;

        public string Name { get; }

        public string IconUri { get; }

        public bool IsExpanded
        {
            get { return this._isExpanded; }

            // Collapsing a node recursively collapses every descendant, while expanding affects
            // only this node.
            private set
            {
                this._isExpanded = value;

                if (!value && SubItems != null)
                {
                    foreach (var subItem in SubItems)
                    {
                        subItem.IsExpanded = false;
                    }
                }

            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// A parent constructed with an empty array counts as a leaf here.
        /// </summary>
        public bool IsParent => SubItems != null && SubItems.Any();

        public bool IsEnabled
        {
            get 
            {
                // A parent reports only its stored flag. A leaf is enabled only when its flag is
                // set and Command.CanExecute(null) returns true.
                return IsParent ? _isEnabled : _isEnabled && this.Command.CanExecute(null);
            }
            set
            {
                _isEnabled = value;

                // For a parent, disabling it also collapses it, and the flag is then copied to
                // every child, which recurses through the tree.
                if (IsParent)
                {
                    if (IsEnabled == false)
                    {
                        IsExpanded = false;
                    }

                    SubItems.ToList().ForEach(m => m.IsEnabled = _isEnabled);
                }
            } 
        }


        public ICommand Command { get; private set; }

        public MenuItemModel[] SubItems { get; private set; }

        public MenuItemModel(string name, ICommand command, string iconUri = null)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (command == null) throw new ArgumentNullException("command");

            this.Name = name;
            this.Command = command;
            IconUri = iconUri;
        }

        /// <summary>
        /// Parents get no command, so Command stays null for them.
        /// </summary>
        public MenuItemModel(string name, MenuItemModel[] submenu, string iconUri = null)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (submenu == null) throw new ArgumentNullException("submenu");

            this.Name = name;
            this.SubItems = submenu;
            IconUri = iconUri;
        }

        public void Dispose()
        {
            Command = null;
            // Disposes children recursively before dropping the reference.
            SubItems?.ToList().ForEach(s=>s.Dispose());
            SubItems = null;
        }
    }
}
