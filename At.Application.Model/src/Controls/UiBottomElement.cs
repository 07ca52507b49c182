namespace At.Application.Model.Controls
{
  using System;
  using System.Windows.Controls;

  using At.Application.Model.Interfaces;

  /// <summary>
  /// Класс реализующий функции отображение сложных элсментов интерфейса внизу стены.
  /// </summary>
  public abstract class UiBottomElement : IDisposable
  {
    /// <summary>
    /// Контрол для отображения.
    /// </summary>
    private ContentControl _control;

    /// <summary>
    /// Контроллер взаимодействия с основной бизнес логикой.
    /// </summary>
    private IVisibilityChangedContext _context;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="control">Элемент для отображения.</param>
    /// <param name="context">Контроллер взаимодействия с продуктом.</param>
    public UiBottomElement(ContentControl control, IVisibilityChangedContext context)
    {
      _control = control ?? throw new ArgumentNullException("control");
      _context = context ?? throw new ArgumentNullException("context");

      _context.VisibilityChanged -= _context_VisibilityChanged;
      _context.VisibilityChanged += _context_VisibilityChanged;

      _control.DataContext = _context;
    }

    /// <summary>
    /// Асбтрактный член свойства показывать при старте системы.
    /// </summary>
    public abstract bool ShowAtStart { get; }

    /// <summary>
    /// Событие - Видимость изменилась.
    /// </summary>
    public event Action<bool> VisibilityChanged;

    /// <summary>
    /// Получить контрол отображения.
    /// </summary>
    /// <returns>Контрол отображения.</returns>
    public ContentControl GetContentControl()
    {
      return _control;
    }

    public void Dispose()
    {
      if (_control != null)
      {
        _context.VisibilityChanged -= _context_VisibilityChanged;
      }
    }

    private void _context_VisibilityChanged(bool obj)
    {
      VisibilityChanged?.Invoke(obj);
    }
  }
}
