namespace Cyterix.Wpf.Controls.Transitioning
{
  #region using directives

  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;
  using System.Windows.Media;
  using System.Windows.Media.Animation;

  #endregion

  /// <summary>
  /// CurrentContent is the markup content so that setting it runs the change callback, which
  /// prepares a transition before Content is updated.
  /// </summary>
  [ContentProperty("CurrentContent")]
  public class TransitionPresenter : ContentPresenter
  {
    #region Dependency Properties

    public static readonly DependencyProperty HostProperty =
      DependencyProperty.Register("Host", typeof(Panel), typeof(TransitionPresenter));

    public static readonly DependencyProperty TransitionProperty =
      DependencyProperty.Register("Transition", typeof(TransitionProvider), typeof(TransitionPresenter));

    public static readonly DependencyProperty EasingProperty =
      DependencyProperty.Register("Easing", typeof(IEasingFunction), typeof(TransitionPresenter));

    /// <summary>
    /// Used when Duration is not set: 500 ms.
    /// </summary>
    public static readonly DependencyProperty DurationProperty =
      DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(TransitionPresenter), new PropertyMetadata(TimeSpan.FromMilliseconds(500)));

    public static readonly DependencyProperty CurrentContentProperty =
      DependencyProperty.Register("CurrentContent", typeof(object), typeof(TransitionPresenter),
      new PropertyMetadata(OnContentChange));

    public static readonly DependencyProperty CurrentContentTemplateProperty =
      DependencyProperty.Register("CurrentContentTemplate", typeof(DataTemplate), typeof(TransitionPresenter),
      new PropertyMetadata(OnContentTemplateChange));

    public static readonly DependencyProperty OldContentPresenterProperty =
      DependencyProperty.Register("OldContentPresenter", typeof(FrameworkElement), typeof(TransitionPresenter));

    internal static readonly DependencyProperty TargetElementProperty =
      DependencyProperty.Register("TargetElement", typeof(FrameworkElement), typeof(TransitionPresenter));


    /// <summary>
    /// Idle -&gt; Prepared (or Interrupted when a transition was playing) -&gt; Playing -&gt;
    /// Complete. StopAnimation always returns the state to Idle.
    /// </summary>
    private enum TransitionStates
    {
      Idle,
      Prepared,
      Playing,
      Complete,
      Interrupted
    }

    /// <summary>
    /// The snapshot values are read-only from outside; only this class and derived classes set
    /// them, through the protected setters.
    /// </summary>
    private static readonly DependencyPropertyKey OldVisualBrushPropertyKey =
        Extensions.DependencyPropertyExtensions.RegisterReadOnly("OldVisualBrush", typeof(Brush), typeof(TransitionPresenter));

    public static readonly DependencyProperty OldVisualBrushProperty = OldVisualBrushPropertyKey.DependencyProperty;

    private static readonly DependencyPropertyKey OldVisualWidthPropertyKey =
      Extensions.DependencyPropertyExtensions.RegisterReadOnly("OldVisualWidth", typeof(double), typeof(TransitionPresenter));

    public static readonly DependencyProperty OldVisualWidthProperty = OldVisualWidthPropertyKey.DependencyProperty;

    private static readonly DependencyPropertyKey OldVisualHeightPropertyKey =
      Extensions.DependencyPropertyExtensions.RegisterReadOnly("OldVisualHeight", typeof(double), typeof(TransitionPresenter));

    public static readonly DependencyProperty OldVisualHeightProperty = OldVisualHeightPropertyKey.DependencyProperty;

    public static readonly DependencyProperty IsTransitionPlayingProperty;

    #endregion

    private TransitionStates transitionState;

    /// <summary>
    /// Content and ContentTemplate are only set from the CurrentContent and CurrentContentTemplate
    /// callbacks.
    /// </summary>
    public TransitionPresenter()
    {
      Content = null;
      ContentTemplate = null;

      Loaded += OnLoaded;
    }

    public TransitionProvider Transition
    {
      get { return (TransitionProvider)GetValue(TransitionProperty); }
      set { SetValue(TransitionProperty, value); }
    }

    public IEasingFunction Easing
    {
      get { return (IEasingFunction)GetValue(EasingProperty); }
      set { SetValue(EasingProperty, value); }
    }

    public object CurrentContent
    {
      get { return GetValue(CurrentContentProperty); }
      set { SetValue(CurrentContentProperty, value); }
    }

    public TimeSpan Duration
    {
      get { return (TimeSpan)GetValue(DurationProperty); }
      set { SetValue(DurationProperty, value); }
    }

    public DataTemplate CurrentContentTemplate
    {
      get { return (DataTemplate)GetValue(CurrentContentTemplateProperty); }
      set { SetValue(CurrentContentTemplateProperty, value); }
    }

    public Brush OldVisualBrush
    {
      get { return (Brush)GetValue(OldVisualBrushProperty); }
      protected set { SetValue(OldVisualBrushPropertyKey, value); }
    }

    public double OldVisualWidth
    {
      get { return (double)GetValue(OldVisualWidthProperty); }
      protected set { SetValue(OldVisualWidthPropertyKey, value); }
    }

    public double OldVisualHeight
    {
      get { return (double)GetValue(OldVisualHeightProperty); }
      protected set { SetValue(OldVisualHeightPropertyKey, value); }
    }

    public FrameworkElement OldContentPresenter
    {
      get { return (FrameworkElement)GetValue(OldContentPresenterProperty); }
      set { SetValue(OldContentPresenterProperty, value); }
    }

    public Panel Host
    {
      get { return (Panel)GetValue(HostProperty); }
      set { SetValue(HostProperty, value); }
    }

    internal FrameworkElement TargetElement
    {
      get { return (FrameworkElement)GetValue(TargetElementProperty); }
      set { SetValue(TargetElementProperty, value); }
    }

    public event EventHandler<TransitionStatusChangedEventArgs> TransitionStatusChanged;
    public event EventHandler<TriggeringTransitionEventArgs> TriggeringTransition;

    private event EventHandler ContentChanging;

    private Transition CurrentTransitionInstance
    {
      get;
      set;
    }

    private object OldContent
    {
      get;
      set;
    }


    protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
    {
      System.Windows.Size res = base.MeasureOverride(availableSize);

      // If a transition is in the process of being started up
      // then perform the startup on the next dispatcher cycle. By then
      // the presentation tree should be updated in the adorner layer, so all
      // the animations should be correctly set.
      if (transitionState == TransitionStates.Prepared ||
          transitionState == TransitionStates.Interrupted)
      {
        // Measure may queue several calls before one runs. The first call sets Playing, so the
        // later ones do nothing.
        Dispatcher.BeginInvoke(new Action(delegate() { StartAnimation(); }));
      }

      return res;
    }


    /// <summary>
    /// Captures the Host as an image of the old view. Nothing happens while a transition is already
    /// Prepared or Interrupted, so further content changes before the next measure keep the first
    /// snapshot.
    /// </summary>
    public void PrepareAnimation()
    {
      if (transitionState != TransitionStates.Prepared &&
          transitionState != TransitionStates.Interrupted)
      {
        TransitionStates nextTransitionState = TransitionStates.Prepared;

        // If another transition is already playing
        // then it is interrupted.
        if (transitionState == TransitionStates.Playing)
        {
          nextTransitionState = TransitionStates.Interrupted;
        }

        // The state is left as it was, so no queued StartAnimation will play.
        if (Host == null)
        {
          return;
        }

        // Use the [real] render size, it's more accurate than
        // ActualWidth/ActualHeight for shape elements.
        Size actualSize = Host.RenderSize;

        // If the transition panel has both a width and a height, and the value for both
        // is not zero, then prepare the transition.
        if (IsLoaded && actualSize.Width >= 1.0 && actualSize.Height >= 1.0)
        {
          // Get the current visual brush and store it
          OldVisualBrush = new ImageBrush
          {
            ImageSource = ExportHelper.GetElementImage((FrameworkElement)Host),
            Stretch = Stretch.None,
            AlignmentX = HorizontalAlignmentToAlignmentX(HorizontalAlignment),
            AlignmentY = VerticalAlignmentToAlignmentY(VerticalAlignment)
          };

          // Width and height are updated only together with the brush. When the Host is smaller
          // than 1x1 they keep their previous values.
          OldVisualWidth = actualSize.Width;
          OldVisualHeight = actualSize.Height;
        }

        // Even if the brush can't be built yet (because the transition panel dimensions are 0)
        // the rest of the transition setup must take place. Indeed,
        // this method is called after the new content was set so the objects
        // involved in the transition must be setup to receive a brush later.
        // StopAnimation sets these up.
        StopAnimation();

        // Also prepare the starting value of the animation (i.e. the current content = old content)
        MakeOldContentVisible();

        // Update the current transition state
        transitionState = nextTransitionState;
      }
    }

    /// <summary>
    /// The snapshot uses Stretch.None, so it is aligned like this presenter. Stretch maps to
    /// Center.
    /// </summary>
    private static AlignmentX HorizontalAlignmentToAlignmentX(HorizontalAlignment alignment)
    {
      switch (alignment)
      {
        case HorizontalAlignment.Left:
          return AlignmentX.Left;
        case HorizontalAlignment.Right:
          return AlignmentX.Right;
        default:
          return AlignmentX.Center;
      }
    }


    private static AlignmentY VerticalAlignmentToAlignmentY(VerticalAlignment alignment)
    {
      switch (alignment)
      {
        case VerticalAlignment.Top:
          return AlignmentY.Top;
        case VerticalAlignment.Bottom:
          return AlignmentY.Bottom;
        default:
          return AlignmentY.Center;
      }
    }


    #region Property changes callback

    private static void OnContentTemplateChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      TransitionPresenter control = (TransitionPresenter)d;
      // This runs before ContentTemplate is assigned, for the same reason as in OnContentChange.
      control.OnContentChanging(e);
      control.ContentTemplate = (DataTemplate)e.NewValue;
    }


    private static void OnContentChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      TransitionPresenter control = (TransitionPresenter)d;
      // This runs before Content is assigned, so the Host snapshot is taken while Content still
      // holds the old value.
      control.OnContentChanging(e);
      control.Content = e.NewValue;
    }

    #endregion

    private void OnContentChanging(DependencyPropertyChangedEventArgs e)
    {
      // OldContent is kept until StartAnimation passes it to the context. When the control is not
      // loaded, nothing is prepared and the content swaps without a transition.
      OldContent = e.OldValue;

      // Prepare the old content
      if (IsLoaded)
      {
        PrepareAnimation();
      }

      // Fire the content changing event. This makes it especially convenient
      // for developers to setup animations that hook on this event.
      if (ContentChanging != null)
      {
        ContentChanging(this, EventArgs.Empty);
      }
    }

    public void StartAnimation()
    {
      if (transitionState == TransitionStates.Prepared ||
          transitionState == TransitionStates.Interrupted)
      {
        // Make sure the transition is actually valid
        // and not null or cancelled.
        if (Transition != null )
        {
          // Let listeners cancel the transition before it is triggered.
          if (OnTrigerringTransition())
          {
            // Create an animation context for the transition provider to create an actual transition
            var context = new TransitionContext
            {
              CurrentContent = Content,
              CurrentVisualElement = this,
              Duration = Duration,
              Easing = Easing,
              Host = Host,
              OldContent = OldContent,
              OldVisualBrush = OldVisualBrush,
              OldVisualElement = OldContentPresenter
            };

            // Create the actual transition
            CurrentTransitionInstance = Transition.CreateTransition(context);

            // Only play the transition if it was not null (user feedback)
            if (CurrentTransitionInstance != null)
            {
              // The context is assigned here whatever the provider did with it.
              CurrentTransitionInstance.Context = context;
              // The handler is attached before PlayAnimation, so a completion raised during the
              // call is still handled.
              CurrentTransitionInstance.AnimationCompleted += OnCurrentTransitionInstanceAnimationComplete;
              MakeCurrentContentVisible();
              CurrentTransitionInstance.PlayAnimation();
              // Only a fresh transition reports Started. When one transition replaces another, the
              // replaced one was already reported as Interrupted by StopAnimation.
              if (transitionState == TransitionStates.Prepared)
              {
                OnTransitionStatusChanged(TransitionStatusChangedEventArgs.Started);
              }
            }
          }
          else if (transitionState == TransitionStates.Prepared)
          {
            // A listener cancelled the transition. It is reported only when nothing was
            // interrupted before it.
            OnTransitionStatusChanged(TransitionStatusChangedEventArgs.Interrupted);
          }
        }

        // The old content is no longer needed.
        OldContent = null;

        // Ensure the state is playing
        transitionState = TransitionStates.Playing;

        // Make sure the current content is visible if the transition is not 
        // visible for some reason.
        if (Transition == null || CurrentTransitionInstance == null)
        {
          MakeCurrentContentVisible();
        }
      }
    }


    private void OnTransitionStatusChanged(TransitionStatusChangedEventArgs e)
    {
      if (TransitionStatusChanged != null)
      {
        TransitionStatusChanged(this, e);
      }
    }


    private void OnTriggeringTransition(TriggeringTransitionEventArgs e)
    {
      if (TriggeringTransition != null)
      {
        TriggeringTransition(this, e);
      }
    }


    private void MakeOldContentVisible()
    {
      // Make sure the current content is invisible and the old content is visible
      if (OldContentPresenter != null)
      {
        // A weight of 1 gives the old presenter its full size. This presenter is collapsed to
        // weight 0 until StartAnimation.
        LayoutAnimationPanel.SetWidthWeight(OldContentPresenter, 1);
        LayoutAnimationPanel.SetHeightWeight(OldContentPresenter, 1);
        OldContentPresenter.Opacity = 1;
      }

      Opacity = 0;
      LayoutAnimationPanel.SetWidthWeight(this, 0);
      LayoutAnimationPanel.SetHeightWeight(this, 0);
    }


    private void MakeCurrentContentVisible()
    {
      // Make sure the current content is visible and the old content invisible
      if (OldContentPresenter != null)
      {
        // The reverse of MakeOldContentVisible: the old presenter collapses to weight 0 and goes
        // transparent.
        LayoutAnimationPanel.SetWidthWeight(OldContentPresenter, 0);
        LayoutAnimationPanel.SetHeightWeight(OldContentPresenter, 0);
        OldContentPresenter.Opacity = 0;
      }

      Opacity = 1;
      LayoutAnimationPanel.SetWidthWeight(this, 1);
      LayoutAnimationPanel.SetHeightWeight(this, 1);
    }



    private void OnLoaded(object sender, RoutedEventArgs e)
    {
    }


    private void OnCurrentTransitionInstanceAnimationComplete(object sender, EventArgs e)
    {
      // Finish the animation
      transitionState = TransitionStates.Complete;
      StopAnimation();
    }


    /// <summary>
    /// Each call uses new args. The transition is cancelled if Cancel is true after all handlers
    /// have run.
    /// </summary>
    private bool OnTrigerringTransition()
    {
      var evt = new TriggeringTransitionEventArgs();
      OnTriggeringTransition(evt);

      return !evt.Cancel;
    }

    /// <summary>
    /// Stops the current transition and always resets the state to Idle. Completed is reported only
    /// when the state was Complete; any other state reports Interrupted. Nothing is reported when
    /// no transition exists.
    /// </summary>
    internal void StopAnimation()
    {
      // The state must be read before it is reset below.
      bool completed = transitionState == TransitionStates.Complete;

      // Update the transition state
      transitionState = TransitionStates.Idle;

      // Cleanup the current transition
      if (CurrentTransitionInstance != null)
      {
        // The handler is detached first, so a completion raised by NotifyAnimationCompleted does
        // not call back into this method.
        CurrentTransitionInstance.AnimationCompleted -= OnCurrentTransitionInstanceAnimationComplete;
        CurrentTransitionInstance.NotifyAnimationCompleted();
        CurrentTransitionInstance = null;

        // Notify anyone interested that the transition is over
        if (TransitionStatusChanged != null)
        {
          if (completed)
            TransitionStatusChanged(this, TransitionStatusChangedEventArgs.Completed);
          else
            TransitionStatusChanged(this, TransitionStatusChangedEventArgs.Interrupted);
        }
      }
    }
  }
}
