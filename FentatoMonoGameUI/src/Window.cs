using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Audio;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A top-level layout on the user interface's window stack. It runs its animations, holds the
    /// keyboard focus among its focusable controls, and routes the pointer to the layout under it:
    /// moves, presses and scrolls go to that layout and on to its parents until one uses them,
    /// while the drags and the release of a press go to the layout that took the press.
    /// </summary>
    public class Window : Panel
    {
        protected readonly AudioPlaying audio;

        private readonly List<Animation> animations = new List<Animation>();
        private readonly List<Action> animationWaiters = new List<Action>();
        private readonly List<Control> focusableControls = new List<Control>();
        private Layout focussed;
        private Layout hovered;
        private Layout pressed;
        private bool isPressOnInterface;
        private Point lastPoint = new Point(int.MinValue, int.MinValue);

        /// <summary>
        /// Whether it covers the whole screen, so the windows under it need not be drawn.
        /// </summary>
        public bool IsOpaque { get; set; }

        /// <summary>
        /// The user interface it was pushed on, or null.
        /// </summary>
        internal UserInterface UserInterface { get; set; }

        public Window(Rectangle frame, AudioPlaying audio) : base(frame)
        {
            this.audio = audio;
        }

        public virtual void OnPushed()
        {
            this.RefreshFocusableControls();
        }

        public virtual void OnPopped()
        {
        }

        /// <summary>
        /// Called each time it becomes the top window.
        /// </summary>
        public virtual void OnAppear()
        {
        }

        /// <summary>
        /// Called each frame while it is the top window; runs the animations.
        /// </summary>
        public virtual void Update(double deltaSeconds)
        {
            foreach (var animation in this.animations.ToList())
            {
                if (this.animations.Contains(animation) && animation.Advance(deltaSeconds))
                {
                    this.animations.Remove(animation);
                }
            }
            if (this.animations.Count == 0 && this.animationWaiters.Count > 0)
            {
                var waiters = this.animationWaiters.ToList();
                this.animationWaiters.Clear();
                waiters.ForEach(waiter => waiter());
            }
        }

        public void PlaySound(string name)
        {
            (this.audio ?? this.UserInterface?.Audio)?.PlaySound(name);
        }

        protected internal override bool CatchesPointer => false;

        #region Animations

        public void Add(Animation animation)
        {
            this.animations.Add(animation);
        }

        public void CancelAnimation(Animation animation)
        {
            this.animations.Remove(animation);
        }

        public void CancelAnimations(Layout target)
        {
            this.animations.RemoveAll(animation => animation.Target == target);
        }

        /// <summary>
        /// Runs the action once no animation is running: now, or after the last one completes.
        /// </summary>
        public void WaitForAnimations(Action action)
        {
            if (this.animations.Count == 0)
            {
                action();
            }
            else
            {
                this.animationWaiters.Add(action);
            }
        }

        #endregion

        #region Focus

        /// <summary>
        /// Gathers the focusable controls shown in this window, in drawing order.
        /// </summary>
        public void RefreshFocusableControls()
        {
            this.ClearFocusableControls();
            this.RecurseAddFocusableControls(this);
        }

        public void ClearFocusableControls()
        {
            this.focusableControls.Clear();
            this.GiveFocusTo(null);
        }

        public void RecurseAddFocusableControls(Layout layout)
        {
            if (!layout.Visible)
            {
                return;
            }
            if (layout is Control control && control.IsFocusable && !this.focusableControls.Contains(control))
            {
                this.focusableControls.Add(control);
            }
            foreach (var child in layout.Children)
            {
                this.RecurseAddFocusableControls(child);
            }
        }

        /// <summary>
        /// Moves the focus to the next focusable control that is shown and takes input, after
        /// the focussed one and round to the first.
        /// </summary>
        public void AdvanceFocus()
        {
            int start = this.focussed is Control control ? this.focusableControls.IndexOf(control) : -1;
            for (int step = 1; step <= this.focusableControls.Count; step++)
            {
                var next = this.focusableControls[(start + step) % this.focusableControls.Count];
                if (this.IsReachable(next))
                {
                    this.GiveFocusTo(next);
                    return;
                }
            }
            this.GiveFocusTo(null);
        }

        public void GiveFocusTo(Layout layout)
        {
            if (this.focussed == layout)
            {
                return;
            }
            var previous = this.focussed;
            this.focussed = layout;
            previous?.OnFocusChanged(false);
            layout?.OnFocusChanged(true);
        }

        public bool IsFocussed(Layout layout)
        {
            return this.focussed == layout;
        }

        /// <summary>
        /// In this window, with itself and every parent shown and taking input.
        /// </summary>
        private bool IsReachable(Layout layout)
        {
            for (var current = layout; current != null; current = current.Parent)
            {
                if (!current.Visible || !current.InteractionEnabled)
                {
                    return false;
                }
                if (current == this)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Forgets the layouts taken out of the window that it holds for the pointer and focus.
        /// </summary>
        internal void OnLayoutRemoved(Layout removed)
        {
            bool IsGone(Layout layout) => layout != null && (layout == removed || layout.IsDescendantOf(removed));
            if (IsGone(this.hovered))
            {
                this.hovered = null;
            }
            if (IsGone(this.pressed))
            {
                this.pressed = null;
            }
            if (IsGone(this.focussed))
            {
                this.GiveFocusTo(null);
            }
        }

        #endregion

        #region Input

        /// <summary>
        /// Routes one frame of the pointer: its place, whether the left button is down now and
        /// was down before, and how far the wheel turned. Reports whether the pointer is over the
        /// interface and whether the buttons belong to it: a press that started on the interface
        /// does until its release.
        /// </summary>
        internal void HandleMouse(Point point, bool isDown, bool wasDown, int scrollDistance, out bool handledMove, out bool handledButtons)
        {
            var hit = this.HitTest(point, Point.Zero);
            bool moved = point != this.lastPoint;
            this.lastPoint = point;

            if (hit != this.hovered)
            {
                var previous = this.hovered;
                this.hovered = hit;
                previous?.OnCursorExited(point, previous.CalculateWorldFrame());
                hit?.OnCursorEntered(point, hit.CalculateWorldFrame());
            }
            if (moved && hit != null)
            {
                Bubble(hit, layout => layout.OnCursorMove(point, layout.CalculateWorldFrame()));
            }

            if (isDown && !wasDown)
            {
                this.isPressOnInterface = hit != null;
                this.pressed = hit == null ? null : Bubble(hit, layout => layout.OnPress(point, layout.CalculateWorldFrame()));
                var focusable = this.pressed as Control ?? hit as Control;
                if (focusable != null && focusable.IsFocusable)
                {
                    this.GiveFocusTo(focusable);
                }
            }
            else if (isDown && moved && this.pressed != null)
            {
                var frame = this.pressed.CalculateWorldFrame();
                if (frame.Contains(point))
                {
                    this.pressed.OnCursorDrag(point, frame);
                }
                else
                {
                    this.pressed.OnCursorDragOutside(point, frame);
                }
            }

            handledButtons = this.isPressOnInterface && (isDown || wasDown) || hit != null;
            handledMove = hit != null || this.isPressOnInterface && isDown;

            if (!isDown && wasDown)
            {
                var released = this.pressed;
                this.pressed = null;
                this.isPressOnInterface = false;
                released?.OnRelease(point, released.CalculateWorldFrame());
            }
            if (scrollDistance != 0 && hit != null)
            {
                Bubble(hit, layout => layout.OnScroll(scrollDistance, point, layout.CalculateWorldFrame()));
            }
        }

        /// <summary>
        /// A key pressed: the focussed control has it first, then Tab moves the focus.
        /// </summary>
        internal bool HandleKeyDown(Fentato.UI.Keys key, ushort modifierBits)
        {
            if (this.focussed != null && this.IsReachable(this.focussed) && this.focussed.OnKeyDown(key, modifierBits))
            {
                return true;
            }
            if (key == Fentato.UI.Keys.Tab && this.focusableControls.Count > 0)
            {
                this.AdvanceFocus();
                return true;
            }
            return false;
        }

        internal bool HandleTextInput(char character)
        {
            return this.focussed != null && this.IsReachable(this.focussed) && this.focussed.OnTextInput(character);
        }

        /// <summary>
        /// Lets go of the pointer, as when another window goes on top.
        /// </summary>
        internal void ReleasePointer()
        {
            this.hovered?.OnCursorExited(this.lastPoint, this.hovered.CalculateWorldFrame());
            this.hovered = null;
            this.pressed = null;
            this.isPressOnInterface = false;
        }

        /// <summary>
        /// Offers the input to the layout and then its parents up to this window; returns the one
        /// that used it.
        /// </summary>
        private Layout Bubble(Layout layout, Func<Layout, bool> handle)
        {
            for (var current = layout; current != null && current != this; current = current.Parent)
            {
                if (handle(current))
                {
                    return current;
                }
            }
            return null;
        }

        #endregion
    }
}
