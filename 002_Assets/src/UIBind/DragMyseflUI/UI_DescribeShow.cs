/*
 * Tooltip-style panel that fills title, description and contents from DescribeData. It can place
 * itself next to the mouse on the main UI canvas, which it looks up once and caches.
 */
using UnityEngine;

namespace GARMERO.Item.DragSystem
{
    using TMPro;
    using UnityEngine.UI;

    public class UI_DescribeShow: UI_Logic
    {
        [SerializeField] TextMeshProUGUI  Title;
        [SerializeField] TextMeshProUGUI Describe;
        [SerializeField] TextMeshProUGUI Contents;

        private RectTransform _mainCanvasRectTransform;

        private Canvas _canvas;

        private bool isOpen;
        
        protected  override  void  OnInit()
        {
            base.OnInit();
            _canvas = gameObject.GetComponent<Canvas>();
            // With overrideSorting on, the panel uses its own canvas sort order instead of its
            // parent's.
            _canvas.overrideSorting = true;
        }

        public void ShowData(DescribeData describeData,Vector3? offsetScreenpos=null)
        {
            // Shown at 1.5 times its normal size each time.
            transform.localScale = Vector3.one * 1.5f;
            gameObject.SetActive(true);
            Title.text = describeData.Title;
            Contents.text = describeData.Contents;
            Describe.text = describeData.Describe;
            if (offsetScreenpos!=null)
            {
                SetDragParent();
                // If no main canvas is found, only the texts change and the position stays as it
                // was.
                if (_mainCanvasRectTransform !=null)
                {
                    var movepos = ManagerBase<InputManager>.Instance.GetUIScreenPosByMouse(_mainCanvasRectTransform);
                    var movedir = offsetScreenpos.Value;
                    // The offset is mirrored past these mouse positions: offset (100,50) with the
                    // mouse at (700,200) gives (-100,50), placing the panel at (600,250).
                    if (movepos.x>600)
                    {
                        movedir.x *= -1;
                    }
                    if (movepos.y>300)
                    {
                        movedir.y *= -1;
                    }
                    transform.localPosition = 
                        ManagerBase<InputManager>.Instance.GetUIScreenPosByMouse(_mainCanvasRectTransform)+ movedir;
                }
            }
        }

      

        public void Close()
        {
            gameObject.SetActive(false);
        }
        
        private void SetDragParent()
        {
            if (_mainCanvasRectTransform ==null)
            {
                _mainCanvasRectTransform = ImportantObjectSetting.GetUIFormParent().GetComponent<RectTransform>();
            }
        }
    }
}
