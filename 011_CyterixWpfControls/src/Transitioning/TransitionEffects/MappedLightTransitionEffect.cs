/*
 * Binds four inputs to the MappedLightTransitionEffect.ps shader that the base class loads. A
 * progress-map brush goes to sampler register 2, and WaveLength, Overburn and Color go to constant
 * registers 3, 4 and 5. Each property's metadata callback pushes a changed value into its
 * register. The constructor pushes the defaults once, since a callback does not run for a value
 * never set. The register indices must match those declared in the compiled shader.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Cyterix.Wpf.Controls.Transitioning.Extensions;

namespace Cyterix.Wpf.Controls.Transitioning.TransitionEffects
{
  internal class MappedLightTransitionEffect : BaseTransitionEffect
  {
    public MappedLightTransitionEffect()
    {
      // This call is needed so that the base class is set up correctly and knows about the dependency properties defined in this class.
      UpdateShaderValue(ProggressMapProperty);
      UpdateShaderValue(WaveLengthProperty);
      UpdateShaderValue(OverburnProperty);
      UpdateShaderValue(ColorProperty);
    }


    /// <summary>
    /// These CLR wrappers only call GetValue and SetValue. XAML and bindings bypass them, so any
    /// extra logic placed here would not always run.
    /// </summary>
    public Brush ProggressMap
    {
      get
      {
        return (Brush)GetValue(ProggressMapProperty);
      }
      set
      {
        SetValue(ProggressMapProperty, value);
      }
    }

    public double WaveLength
    {
      get
      {
        return (double)GetValue(WaveLengthProperty);
      }
      set
      {
        SetValue(WaveLengthProperty, value);
      }
    }

    public double Overburn
    {
      get
      {
        return (double)GetValue(OverburnProperty);
      }
      set
      {
        SetValue(OverburnProperty, value);
      }
    }

    public Color Color
    {
      get
      {
        return (Color)GetValue(ColorProperty);
      }
      set
      {
        SetValue(ColorProperty, value);
      }
    }

    /// <summary>
    /// NearestNeighbor sampling reads map texels without blending, so each pixel gets an exact
    /// stored map value rather than a mix of neighbours.
    /// </summary>
    public static readonly DependencyProperty ProggressMapProperty =
        ShaderEffect.RegisterPixelShaderSamplerProperty("ProggressMap", typeof(MappedLightTransitionEffect), 2, SamplingMode.NearestNeighbor);

    /// <summary>
    /// Both doubles default to 1.0 and reach the shader as single-precision floats.
    /// </summary>
    public static readonly DependencyProperty WaveLengthProperty =
        DependencyPropertyExtensions.Register("WaveLength", typeof(double), typeof(MappedLightTransitionEffect),
                                              new PropertyMetadata(1.0, PixelShaderConstantCallback(3)));
    public static readonly DependencyProperty OverburnProperty =
        DependencyPropertyExtensions.Register("Overburn", typeof(double), typeof(MappedLightTransitionEffect),
                                              new PropertyMetadata(1.0, PixelShaderConstantCallback(4)));

    /// <summary>
    /// Defaults to opaque white; WPF passes the Color to register 5 as a four-component vector.
    /// </summary>
    public static readonly DependencyProperty ColorProperty =
        DependencyPropertyExtensions.Register("Color", typeof(Color), typeof(MappedLightTransitionEffect),
                                              new PropertyMetadata(Color.FromArgb(255, 255, 255, 255), PixelShaderConstantCallback(5)));
  }
}
