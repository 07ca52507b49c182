namespace At.Application.Model.AttachedProperties
{
  using System.Windows;

  public abstract class BaseAttachedPropertis<TParent, TParameter>
    where TParent : new()
  {
    /// <summary>
    /// Экземпляр класса для привязывания к свойству.
    /// </summary>
    private static TParent _instance = new TParent();

    /// <summary>
    /// Поле для привязки. 
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.RegisterAttached(
      "Value",
      typeof(TParameter),
      typeof(BaseAttachedPropertis<TParent, TParameter>),
      new PropertyMetadata(new PropertyChangedCallback(OnValuePropertyChanged)));

    /// <summary>
    /// Получить экземпляр класса для привязывания.
    /// </summary>
    public static TParent Instance
    {
      get
      {
        return _instance;
      }

      private set
      {
        _instance = value;
      }
    }

    /// <summary>
    /// Получить значение.
    /// </summary>
    /// <param name="obj">Объект.</param>
    /// <returns>Значение.</returns>
    public static TParameter GetValue(DependencyObject obj)
    {
      return (TParameter)obj.GetValue(ValueProperty);
    }

    /// <summary>
    /// Установить значение.
    /// </summary>
    /// <param name="obj">Объект.</param>
    /// <param name="value">Значение.</param>
    public static void SetValue(DependencyObject obj, TParameter value)
    {
      obj.SetValue(ValueProperty, value);
    }

    /// <summary>
    /// При изменении значения параметра в указанном объекте.
    /// </summary>
    /// <param name="d">Зависимый объект.</param>
    /// <param name="e">Параметры изменения значения.</param>
    public virtual void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// При изменении значения параметра в указанном объекте.
    /// </summary>
    /// <param name="d">Зависимый объект.</param>
    /// <param name="e">Параметры изменения значения.</param>
    private static void OnValuePropertyChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (Instance is BaseAttachedPropertis<TParent, TParameter>)
      {
        (Instance as BaseAttachedPropertis<TParent, TParameter>).OnValueChanged(d, e);
      }
    }
  }
}
