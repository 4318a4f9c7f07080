using UnityEngine;

public class TapIcon : MonoBehaviour
{
    // сприты для анимации
    public string[] frameNames;
    
    private int _idx; //текущий индекс для переключения спрайтов
    private float _timer; // таймер
    private UISprite _sprite; //ссылка на спрайт

    private void Awake()
    {
        _sprite = gameObject.GetComponent<UISprite>();
        _idx = 0; // начинаем с 0-ого спрайта
    }

    private void Update()
    {
        _timer -= Time.deltaTime;

        if (_timer <= 0)
        {
            NextFrame();
        }

    }

    /// <summary>
    /// Shows a new frame every 0.2 s and wraps after the last. _timer starts at 0, so the first
    /// call jumps to index 1.
    /// </summary>
    void NextFrame()
    {
        _timer = 0.2f;
        _idx++;
        if (_idx > frameNames.Length - 1) _idx = 0;
        _sprite.spriteName = frameNames[_idx];

    }
}
